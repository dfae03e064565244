/*
 * Pins the wire formats: FileUpdateInfo encodes as a positional msgpack array, and
 * CustomJsonSettings writes CLR names, drops nulls and skips self-references.
 */
using Forking.Helpers.Models;
using Forking.Helpers.Serialization;
using MessagePack;
using Newtonsoft.Json;
using Xunit;

namespace Forking.Helpers.Tests
{
    public class SerializationTests
    {
        public class Node
        {
            [JsonProperty("short")]
            public string LongName { get; set; }

            public string Empty { get; set; }

            public Node Self { get; set; }
        }

        [Fact]
        public void FileUpdateInfoIsAnArrayInKeyOrder()
        {
            var bytes = MessagePackSerializer.Serialize(new FileUpdateInfo {Name = "name", Hash = "hash", Size = 7},
                MessagePackContentSerializer.Options);

            // The values appear in key order (name, hash, size) with no field names.
            Assert.Equal("[\"name\",\"hash\",7]", MessagePackSerializer.ConvertToJson(bytes, MessagePackContentSerializer.Options));
        }

        [Fact]
        public void JsonSettingsUseClrNamesSkipNullsAndLoops()
        {
            var node = new Node {LongName = "x"};
            node.Self = node;

            var json = JsonConvert.SerializeObject(node, new CustomJsonSettings().SerializerSettings);

            // The "short" JsonProperty name is ignored, the null Empty is left out, and Self is
            // skipped instead of throwing.
            Assert.Equal("{\"LongName\":\"x\"}", json);
        }
    }
}

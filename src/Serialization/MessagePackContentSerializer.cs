/*
 * Plugs MessagePack into Refit. Request bodies are serialized to bytes with LZ4 block-array
 * compression and tagged application/x-msgpack. Response bodies are read whole and deserialized
 * with the same shared options.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MessagePack;

namespace Forking.Helpers.Serialization
{
    using Refit;

    public class MessagePackContentSerializer : IContentSerializer
    {
        /// <summary>
        /// These options are static and shared, so changing them affects serialization and
        /// deserialization for every instance.
        /// </summary>
        public static MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard
            .WithCompression(MessagePackCompression.Lz4BlockArray);

        public async Task<HttpContent> SerializeAsync<T>(T item) =>
            new ByteArrayContent(MessagePackSerializer.Serialize(item, Options))
            {
                Headers = {{"Content-Type", "application/x-msgpack"}}
            };

        public async Task<T> DeserializeAsync<T>(HttpContent content) =>
            MessagePackSerializer.Deserialize<T>(await content.ReadAsByteArrayAsync(), Options);
    }

    public class MessagePackRefitSettings
    {
        /// <summary>
        /// Each read of this property builds a new RefitSettings with a new serializer.
        /// </summary>
        public RefitSettings RefitSettings =>
            new()
            {
                ContentSerializer = new MessagePackContentSerializer()
            };
    }
}

/*
 * Describes one file by name, content hash and byte size, with fixed MessagePack keys 0 to 2
 * setting the field order.
 */
using System;
using MessagePack;

namespace Forking.Helpers.Models
{
    [MessagePackObject]
    [Serializable]
    public class FileUpdateInfo
    {
        [Key(0)]
        public string Name { get; set; }
        [Key(1)]
        public string Hash { get; set; }
        [Key(2)]
        public long Size { get; set; }
    }
}

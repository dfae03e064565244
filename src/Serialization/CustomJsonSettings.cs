/*
 * Supplies Json.NET settings that skip reference loops and null values. Through the contract
 * resolver below, each JSON property is named after its CLR member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Forking.Helpers.Serialization
{
    public class CustomJsonSettings
    {
        /// <summary>
        /// Each CustomJsonSettings instance builds its own settings object and resolver.
        /// </summary>
        public JsonSerializerSettings SerializerSettings = new()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new LongNameContractResolver()
        };
    }

    public class LongNameContractResolver : DefaultContractResolver
    {
        protected override System.Collections.Generic.IList<JsonProperty>
            CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            var result = base.CreateProperties(type, memberSerialization);

            foreach (var p in result)
            {
                // UnderlyingName is the member's own name, so any name from a JsonProperty
                // attribute or a naming strategy is overwritten.
                p.PropertyName = p.UnderlyingName;
            }

            return result;
        }
    }
}

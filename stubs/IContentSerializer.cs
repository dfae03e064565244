// Stand-in for the IContentSerializer interface of older Refit, which no served Refit has.
// It hands on to the served Refit: its IHttpContentSerializer members call the two old ones.
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Refit
{
    /// <summary>
    /// Serializer with the two members of older Refit, usable where RefitSettings takes an
    /// IHttpContentSerializer.
    /// </summary>
    public interface IContentSerializer : IHttpContentSerializer
    {
        Task<HttpContent> SerializeAsync<T>(T item);

        Task<T> DeserializeAsync<T>(HttpContent content);

        HttpContent IHttpContentSerializer.ToHttpContent<T>(T item) => SerializeAsync(item).GetAwaiter().GetResult();

        Task<T> IHttpContentSerializer.FromHttpContentAsync<T>(HttpContent content, CancellationToken cancellationToken) =>
            DeserializeAsync<T>(content);

        /// <summary>
        /// The msgpack contract has no field names of its own, so Refit keeps the property's name.
        /// </summary>
        string IHttpContentSerializer.GetFieldNameForProperty(PropertyInfo propertyInfo) => null;
    }
}

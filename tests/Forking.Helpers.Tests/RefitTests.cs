/*
 * Round-trips a list of FileUpdateInfo through a Refit client built with MessagePackRefitSettings,
 * without a network. IFilesApi declares the POST endpoint. MsgPackServer, installed as the
 * HttpClient's handler, checks the msgpack content type, decodes the body with
 * MessagePackContentSerializer.Options and answers with altered copies. The test then checks that
 * the client decoded that answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Forking.Helpers.Models;
using Forking.Helpers.Serialization;
using MessagePack;
using Refit;
using Xunit;

namespace Forking.Helpers.Tests
{
    /// <summary>
    /// Refit generates the implementation of this interface; the settings' content serializer
    /// encodes the Body parameter.
    /// </summary>
    public interface IFilesApi
    {
        [Post("/files")]
        Task<List<FileUpdateInfo>> Send([Body] List<FileUpdateInfo> files);
    }

    public class RefitTests
    {
        /// <summary>
        /// Plays the server: reads the msgpack body and answers with each file's size doubled.
        /// </summary>
        private class MsgPackServer : HttpMessageHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
                CancellationToken cancellationToken)
            {
                // Fails the test if the client's serializer did not label the body as msgpack.
                Assert.Equal("application/x-msgpack", request.Content.Headers.ContentType.MediaType);
                var files = MessagePackSerializer.Deserialize<List<FileUpdateInfo>>(
                    await request.Content.ReadAsByteArrayAsync(cancellationToken), MessagePackContentSerializer.Options);
                // Each field changes in its own way (prefixed name, lowercased hash, doubled
                // size), so the assertions prove the client decoded the response, not an echo of
                // the request.
                var answer = files.Select(f => new FileUpdateInfo {Name = "new/" + f.Name, Hash = f.Hash.ToLower(), Size = f.Size * 2})
                    .ToList();
                return new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new ByteArrayContent(MessagePackSerializer.Serialize(answer, MessagePackContentSerializer.Options))
                    {
                        Headers = {{"Content-Type", "application/x-msgpack"}}
                    }
                };
            }
        }

        [Fact]
        public async Task RefitClientSendsAndReadsMessagePack()
        {
            // The base address only completes the URL, because MsgPackServer answers without
            // opening any connection.
            var http = new HttpClient(new MsgPackServer()) {BaseAddress = new System.Uri("http://127.0.0.1")};
            var api = RestService.For<IFilesApi>(http, new MessagePackRefitSettings().RefitSettings);

            var result = await api.Send(new List<FileUpdateInfo>
            {
                new() {Name = "a.dll", Hash = "AB", Size = 3},
                new() {Name = "bin/b.dll", Hash = "CD", Size = 5}
            });

            Assert.Equal(2, result.Count);
            // Order is kept: result[0] matches the first file sent, with "AB" returned as "ab" and
            // size 3 as 6.
            Assert.Equal(("new/a.dll", "ab", 6L), (result[0].Name, result[0].Hash, result[0].Size));
            Assert.Equal(("new/bin/b.dll", "cd", 10L), (result[1].Name, result[1].Hash, result[1].Size));
        }
    }
}

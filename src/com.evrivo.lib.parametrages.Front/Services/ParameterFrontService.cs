/*
 * Typed HTTP client for the parameter back end: every public call builds a relative route from the
 * entity type's full name and goes through Send, which turns transport failures and error
 * responses into ParametrableFrontException and reads successful bodies as JSON with the shared
 * options. GetDownloadUri makes no request and only builds an absolute link from the client's base
 * address.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using com.evrivo.lib.parametrages.Commons.DataObjects;
using com.evrivo.lib.parametrages.Commons.Enum;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using com.evrivo.lib.parametrages.Commons.Handler;
using com.evrivo.lib.parametrages.Commons.ViewDatas;

namespace com.evrivo.lib.parametrages.Front.Services
{
    public class ParameterFrontService
    {
        /// <summary>
        /// Web defaults give camelCase names and case-insensitive reading; the enum converter
        /// writes and reads enums by name, for example EParameterType.Document as "Document". The
        /// same options serve request bodies, results and error bodies.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };
        private readonly HttpClient _httpClient;

        public ParameterFrontService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        #region Public methods
        public Task<ParameterHeaderData> GetParameterHeaderData<TEntity>()
        {
            // Routes use the full type name, so example.Country asks for header/example.Country,
            // resolved against BaseAddress.
            return Send<ParameterHeaderData>(HttpMethod.Get, "header/" + typeof(TEntity).FullName);
        }

        public Task<List<ParameterEntityData<TEntity>>> GetParameterEntityDatas<TEntity>(string childPropertyName = null, int parentId = 0)
        {
            // Without a child name no query is sent and parentId is ignored; with CountryId and 3
            // the query is ?child=CountryId&parent=3.
            var query = childPropertyName is null ? "" : $"?child={childPropertyName}&parent={parentId}";
            return Send<List<ParameterEntityData<TEntity>>>(HttpMethod.Get, "data/" + typeof(TEntity).FullName + query);
        }

        public Task AddOrUpdate<TEntity>(ParametersFormData<TEntity> data)
        {
            // The reply is read as a JsonElement and dropped, so callers see only completion or a
            // thrown error.
            return Send<JsonElement>(HttpMethod.Post, "data/" + typeof(TEntity).FullName, JsonContent.Create(data, options: _options));
        }

        public Task Delete<TEntity>(int id)
        {
            return Send<JsonElement>(HttpMethod.Delete, $"data/{typeof(TEntity).FullName}/{id}");
        }

        public Task<int> Upload(string fileName, Stream content)
        {
            // The stream goes out as the form field "file" under fileName, and the reply body is
            // read as an int.
            return Send<int>(HttpMethod.Post, "document", new MultipartFormDataContent { { new StreamContent(content), "file", fileName } });
        }

        public string GetDownloadUri(string id)
        {
            // Needs BaseAddress: with a null base the Uri constructor throws.
            return new Uri(_httpClient.BaseAddress, "document/" + id).ToString();
        }
        #endregion

        #region Private methods
        private async Task<T> Send<T>(HttpMethod method, string uri, HttpContent content = null)
        {
            HttpResponseMessage response;
            try
            {
                response = await _httpClient.SendAsync(new HttpRequestMessage(method, uri) { Content = content });
            }
            catch (HttpRequestException e)
            {
                throw new ParametrableFrontException(new ParametrableExceptionHandler() { Type = EParameterExceptionType.Network, Message = e.Message, StackTrace = e.StackTrace });
            }

            if (!response.IsSuccessStatusCode)
            {
                // An error response must carry a JSON ParametrableExceptionHandler, whose Type
                // tells callers the error category.
                throw new ParametrableFrontException(await response.Content.ReadFromJsonAsync<ParametrableExceptionHandler>(_options));
            }

            return await response.Content.ReadFromJsonAsync<T>(_options);
        }
        #endregion
    }
}

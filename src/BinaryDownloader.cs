/*
 * Downloads a resource over HTTP and returns its bytes decoded as UTF-8 text. The async method
 * does the work and the sync method blocks on it. The HttpClient is either passed in or created
 * here, and Dispose releases it in both cases.
 */
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;



namespace xungeng
{
    public class BinaryDownloader : IDisposable
    {
        private readonly HttpClient _httpClient;
        private bool _disposed = false;

        public BinaryDownloader(HttpClient httpClient = null)
        {
            _httpClient = httpClient ?? new HttpClient();
            // The ten-minute timeout is written onto the client even when the caller passed one
            // in, so it also changes that shared client.
            _httpClient.Timeout = TimeSpan.FromMinutes(10); // 设置10分钟超时
        }

        /// <summary>
        /// 从URL下载文件并按UTF-8解码为文本（Base64内容）
        /// </summary>
        public async Task<string> DownloadBase64ContentAsync(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url), "URL不能为空");

            // Every failure, including a timeout that surfaces as TaskCanceledException, is
            // rethrown as a plain Exception with the original as InnerException, so callers can
            // only tell the cases apart by message or inner type.
            try
            {
                // ConfigureAwait(false) lets the rest of the method run off the caller's context,
                // so the blocking wrapper below does not deadlock when it is called on the UI
                // thread.
                byte[] fileBytes = await _httpClient.GetByteArrayAsync(url).ConfigureAwait(false);
                return Encoding.UTF8.GetString(fileBytes);
            }
            catch (HttpRequestException ex)
            {
                throw new Exception($"HTTP请求失败: {ex.Message}", ex);
            }
            catch (TaskCanceledException ex)
            {
                throw new Exception("请求超时或被取消", ex);
            }
            catch (Exception ex)
            {
                throw new Exception($"下载或转换文件时发生错误: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// 从URL下载文件并按UTF-8解码为文本 (同步版本)
        /// </summary>
        public string DownloadBase64Content(string url)
        {
            return DownloadBase64ContentAsync(url).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // A client supplied by the caller is disposed here too.
                _httpClient?.Dispose();
            }

            _disposed = true;
        }

        ~BinaryDownloader() => Dispose(false);
    }
}

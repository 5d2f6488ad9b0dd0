/*
 * Two remote calls: text-to-speech goes through the base class's GetAIData as a BusinessRequest,
 * and crash-log upload posts a hand-built form body straight to a fixed endpoint with Flurl,
 * returning the raw reply.
 */
using Flurl.Http;
using DALLALIN.RMS.Common;
using System.Text;
using System.Web;

namespace DALLALIN.POS.EMenu.Business.Apis
{
	public class CommonOnlineApi : BaseOnlineApi
	{
		public async Task<string> CreateTTS(string text)
		{
            BusinessRequest businessRequest = new()
            {
                MethodName = "CreateTTs"
            };
            businessRequest.Parameters["text"] = text;
            var result = await GetAIData(businessRequest);
			// A direct cast: null passes through, and a non-string result throws
			// InvalidCastException.
			return (string)result;
        }

		public async Task<string> UploadCrashLog(string logContent, string logName)
		{
			// Each value is URL-encoded so an & or = inside the log cannot break the form fields.
			string data =
				"content=" + HttpUtility.UrlEncode(logContent) +
				"&logName=" + HttpUtility.UrlEncode(logName);

			byte[] byteBuffer = Encoding.UTF8.GetBytes(data);
			using var ms = new MemoryStream(byteBuffer);

			using var postContent = new StreamContent(ms);
			return await "https://api.example/v8.1/app_posapi/CSTApi/UploadCrashLog"
				.WithHeader("X-Requested-With", "XMLHttpRequest")
				.WithHeader("ajax", true)
				.WithHeader("X-Version", ApiVersion)
				.WithHeader("appsign", "pos")
				.WithHeader("Content-Type", "application/x-www-form-urlencoded")
				.WithTimeout(5)
				.PostAsync(postContent)
				.ReceiveString();
		}
	}
}

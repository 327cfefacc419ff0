using System;
using System.Net;

namespace DalsaNo.Utilities.WebUtils
{
    public static class URLUtils
    {
        /// <summary>Whether the text is an absolute http or https address.</summary>
        public static bool IsValidURL(this string text) =>
            Uri.TryCreate(text, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

        /// <summary>The part after the last slash or backslash, e.g. the file name of an address.</summary>
        public static string LastPart(this string text) => text?.Substring(text.LastIndexOfAny(new[] { '/', '\\' }) + 1);

        /// <summary>Whether the address answers a request for the file; false for anything that is not a web address.</summary>
        public static bool FileExists(string url)
        {
            if (!url.IsValidURL())
                return false;
            try
            {
                var request = WebRequest.Create(url);
                request.Method = "HEAD";
                using (var response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }
    }
}

using System;

namespace obteNix
{
    /// <summary>
    /// Parts of an upload-site address of the older project files, such as
    /// "ftp://user:pass@host:2121/updates". User name, password and path are URL-decoded.
    /// </summary>
    public class Url
    {
        public string Host;
        public int Port;
        public string DecodedUsername;
        public string DecodedPassword;
        public string DecodedPath;

        public Url(string url)
        {
            // those sites were FTP sites; an address without a scheme is read as one
            Uri uri = new Uri(url.Contains("://") ? url : "ftp://" + url);

            Host = uri.Host;
            Port = uri.Port == -1 ? 21 : uri.Port;

            string userInfo = uri.UserInfo;
            int colon = userInfo.IndexOf(':');

            string user = colon == -1 ? userInfo : userInfo.Substring(0, colon);

            if (user.Length != 0)
                DecodedUsername = Uri.UnescapeDataString(user);

            if (colon != -1)
                DecodedPassword = Uri.UnescapeDataString(userInfo.Substring(colon + 1));

            DecodedPath = Uri.UnescapeDataString(uri.AbsolutePath);
        }
    }
}

/*
 * Sets a 16×16 favicon on each menu item whose Tag is a Bookmark. Icons are fetched from Google's
 * favicon service by host name and cached in a dictionary, so each host is requested once for the
 * life of the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using PrideTra;
using System.Windows;

namespace ToolbarWpf.Managers
{
    public class FaviconManager
    {

        /// <summary>
        /// Keyed by the host part returned by GetRootUrl, so bookmarks on the same host share one
        /// loaded image.
        /// </summary>
        private Dictionary<string, BitmapImage> favicons = new Dictionary<string, BitmapImage>();


        private string GetRootUrl(string url)
        {
            string ret = url;
            int startPos = 0;
            if (url.Contains("http://"))
            {
                startPos = url.IndexOf("http://") + 7;
            }
            if (url.Contains("https://"))
            {
                startPos = url.IndexOf("https://") + 8;
            }
            ret = ret.Substring(startPos);

            if (ret.Contains('/'))
            {
                int endPos = ret.IndexOf('/');
                ret = ret.Substring(0, endPos);
            }

            return ret;
        }

        public void SetMenuItemFavicons(List<MenuItem> items)
        {
            foreach (MenuItem item in items)
            {
                // Items tagged with anything else are skipped and keep their current icon.
                if (item.Tag is Bookmark)
                {
                    Bookmark bookmark = item.Tag as Bookmark;

                    string rootUrl = this.GetRootUrl(bookmark.url);

                    // The check keeps Add from seeing a duplicate key.
                    if (!favicons.ContainsKey(rootUrl))
                    {
                        string url = "http://www.google.com/s2/favicons?domain=" + rootUrl;
                        BitmapImage bi = new BitmapImage(new Uri(url, UriKind.Absolute));
                        favicons.Add(rootUrl, bi);
                    }
                    
                    Image faviconImage = new Image();
                    // Each Image gets its own clone of the cached bitmap rather than the shared
                    // instance.
                    faviconImage.Source = favicons[rootUrl].Clone();
                    faviconImage.Height = 16;
                    faviconImage.Width = 16;
                    item.Icon = faviconImage;
                }
            }
        }
    }
}

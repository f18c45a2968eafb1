using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ToolbarWpf.Managers
{
    /// <summary>
    /// Makes WPF images for menu icons from pictures kept as resources of the Toolbar assembly.
    /// </summary>
    public static class ImageManager
    {
        /// <summary>
        /// A relative path, such as "Resources/Folder_16x16.png", names a resource inside this
        /// assembly and is turned into a pack URI; an absolute one is used as it is.
        /// </summary>
        public static Image GetImage(string path, int width, int height, UriKind uriKind)
        {
            Uri uri;
            if (uriKind == UriKind.Absolute)
            {
                uri = new Uri(path, UriKind.Absolute);
            }
            else
            {
                // The pack scheme is registered by PackUriHelper's static constructor; reading
                // the scheme name runs it, so this works without a WPF Application too.
                string assemblyName = typeof(ImageManager).Assembly.GetName().Name;
                uri = new Uri(System.IO.Packaging.PackUriHelper.UriSchemePack + "://application:,,,/" + assemblyName + ";component/" + path.TrimStart('/'), UriKind.Absolute);
            }

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = uri;
            bitmap.DecodePixelWidth = width;
            bitmap.DecodePixelHeight = height;
            bitmap.EndInit();

            Image image = new Image();
            image.Source = bitmap;
            image.Width = width;
            image.Height = height;
            return image;
        }
    }
}

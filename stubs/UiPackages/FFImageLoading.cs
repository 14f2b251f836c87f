// Stands in for FFImageLoading (an image download/cache package that is not served here): nothing is fetched; Into keeps
// the url on the image view (as its image URI) so that a screen print shows which picture it would hold.
using Android.Widget;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public partial class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();
        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource { Filepath, Url, ApplicationBundle }

    public partial class TaskParameter
    {
        public TaskParameter(string path) { Path = path; }
        public string Path { get; }
        public string LoadingPlaceholderPath { get; private set; }

        public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            LoadingPlaceholderPath = path;
            return this;
        }

        System.Action success;
        public TaskParameter Success(System.Action action)
        {
            success = action;
            return this;
        }

        /// <summary>
        /// This sets the URI and calls Success at once, while FFImageLoading loads the image
        /// asynchronously first.
        /// </summary>
        public void Into(ImageView imageView)
        {
            imageView?.SetImageURI(Android.Net.Uri.Parse(Path ?? string.Empty));
            success?.Invoke();
        }
    }
}

using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 10: the help videos by group; a tapped video is recorded on the server and opens in the browser.</summary>
    public class VideoContentTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public VideoContentTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void VideosAreListedByGroupAndATappedOneIsRecordedAndOpened()
        {
            using var device = fixture.Open("user");

            // the app's videos and those of every app: the retail app's own is not among them
            var list = device.Start(typeof(VideoContentListActivity));
            Assert.Contains("SmartGridView #sgvData (1 items)", list);
            Assert.Contains("[0] txtNumber \"1\" · txtName \"Нэвтрэх, нууц үг солих\"", list);
            Assert.DoesNotContain("Борлуулалт хийх", list);

            // Tag 1 switches to the next group, which has a video of its own.
            Assert.Contains("[0] txtNumber \"1\" · txtName \"Борлуулалтын тайлан\"", device.Input("tap smartTagCollection/1"));

            // A tapped video writes an access row with a key on the server and opens the browser
            // at the video's address.
            var opened = device.Input("item sgvData 0");
            Assert.Contains("intent: VIEW https://videos.vendor.example/videocontent/3", opened);
            Assert.NotNull(fixture.Row("SELECT [Key] FROM SupportVideosContentAccess")["Key"]);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J17: the employee's (user, Сараа) wishes and petitions: a new wish, changed while it is new, the list showing it
    /// again each time; a petition with a file picked on the phone; a resolved one only read, its file previewed.
    /// </summary>
    public sealed class HRWishlistTests : HRAppTests
    {
        /// <summary>
        /// Every test here starts signed in as the employee.
        /// </summary>
        public HRWishlistTests() => StartApp("user");

        [Fact]
        public void AWishIsSentAndChangedAPetitionSentWithAFileAndAResolvedOneOnlyRead()
        {
            Open("Ажилтны үйлчилгээ", 1);
            // At the start, only the wish under review is listed. The status text ends in a space.
            Assert.Equal(new[] { "Төлөв: Хянагдаж буй " }, Rows("sgvWishlist", "statusWishlistText"));
            // the wish under review is only read
            device.Do("item sgvWishlist 0");
            Assert.DoesNotContain("btnSave", device.Screen());
            device.Do("back", "tap btnAddWishlist", "type txtDescription Амралтын өрөөнд шүүс", "tap btnSave");
            // The new wish is found by its description, since the list order is not assumed.
            var wish = Array.IndexOf(Rows("sgvWishlist", "descriptionWishlstText"), "Амралтын өрөөнд шүүс");
            Assert.Equal("Төлөв: Шинэ ", Rows("sgvWishlist", "statusWishlistText")[wish]);
            // While the wish is new, it opens editable and saves over itself.
            device.Do("item sgvWishlist " + wish, "type txtDescription Амралтын өрөөнд шүүс, жимс", "tap btnSave");
            Assert.Contains("Амралтын өрөөнд шүүс, жимс", Rows("sgvWishlist", "descriptionWishlstText"));
            // Status, type and employee id are joined with spaces into one value.
            Assert.Equal("NewWishlist Wishlist 2", server.Value("SELECT DocumentStatus || ' ' || WishListType || ' ' || EmployeePkId FROM Wishlist WHERE Description = 'Амралтын өрөөнд шүүс, жимс'"));

            // A unique temporary name, so runs do not reuse each other's file.
            var file = Path.Combine(Path.GetTempPath(), "lavlagaa-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Лавлагаа");
            // The next document pick on the phone returns this file.
            ActivityThread.NextDocument = file;
            device.Do("item sfTabView 1", "tap btnAddPetition", "type txtDescription Ажлын газрын тодорхойлолт", "tap btnUpload", "tap btnSave");
            // The list is sorted ordinally so the check does not depend on the list's order.
            Assert.Equal(new[] { "Ажлын газрын тодорхойлолт", "Цалингийн тодорхойлолт олгох" }, Rows("sgvPetition", "descriptionWishlstText").OrderBy(d => d, StringComparer.Ordinal));
            var petition = server.Server.Query("SELECT w.WishListType, w.DocumentStatus, f.FileName, f.FileData FROM Wishlist w " +
                "JOIN DocumentAttachFile f ON f.DocumentPkId = w.DocumentPkId WHERE w.Description = 'Ажлын газрын тодорхойлолт'").Rows[0];
            // The attachment keeps the picked file's own name.
            Assert.Equal(("Petition", "NewWishlist", Path.GetFileName(file)), ((string)petition[0], (string)petition[1], (string)petition[2]));
            // The file's bytes are stored as Base64 of its UTF-8 text.
            Assert.Equal("Лавлагаа", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)petition[3])));

            device.Do("item sgvPetition " + Array.IndexOf(Rows("sgvPetition", "descriptionWishlstText"), "Цалингийн тодорхойлолт олгох"));
            // A resolved petition shows its status disabled and has no save.
            Assert.Contains("SfComboBox #cmbStatus \"Шийдвэрлэсэн\" disabled", device.Screen());
            Assert.DoesNotContain("btnSave", device.Screen());
            device.Do("tap btnDownload");
            Assert.EndsWith("urgudul.txt", ActivityThread.ExternalIntents.Last().Data.ToString());
            // The download writes into the app's external files folder before opening the file.
            Assert.Equal("Өргөдөл: тодорхойлолт", File.ReadAllText(Path.Combine(device.Activity.GetExternalFilesDir(null).AbsolutePath, "urgudul.txt")));
        }
    }
}

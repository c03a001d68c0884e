/*
 * Drives the card path end to end against a running server. For each of two names it creates a
 * template card, registers and fetches it, stores it in a fresh SQLite file and downloads its
 * image. It then reads the stored rows back and checks that an unknown id yields null from both
 * the service and copyObject2Vo.
 */
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Data.Sqlite;
using Solredex.CC.AppStaticHelper;
using Solredex.CC.CarteHelper;
using Solredex.CC.CreateCarteUserControl.CreateCarteWebService;
using Solredex.CC.MainService;
using Solredex.CC.Protocols;
using Xunit;

namespace Solredex.CC.CreateCarteUserControl.Tests
{
    public class CardPathTests
    {
        /// <summary>
        /// The card path of htmlBridge_CreateCarteEvent against the stub server, for two cards and an unknown id.
        /// </summary>
        [Fact]
        public void CreatedCardsAreStoredWithTheirImages()
        {
            const string Server = "http://127.0.0.1:8731";
            // The setting is overridden before any SearchUserService or DownloadCarteImage call,
            // because both of them read it.
            Properties.Settings.Default["ccuc_CreateCarteWebService_SearchUserService"] = Server + "/Service/SearchUserService.asmx";
            string folder = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName + "/";
            // One name is non-ASCII, which exercises form posting, the image file name and
            // serialization with such text.
            var names = new[] { "Li", "韩梅" };
            foreach (var name in names)
            {
                string page = new WebClient().UploadString(Server + "/Client/CreatTemplateCard", "REAL_NAME=" + name + "&USER_IDENTITY=a" + name);
                // The id is the text between the first pair of parentheses in the page, so a page
                // containing (42) yields 42.
                int id = int.Parse(page.Split('(', ')')[1]);
                var service = new SearchUserService();
                Assert.True(service.AddFriendCard(1, id));
                var user = service.SearchUserByID(id);
                // Copying into the base model drops Ip and Port, because that type has no such
                // properties.
                var userInfo = (MainModel.UserInfoModel)Generic.copyObject2Vo(user, new MainModel.UserInfoModel());
                new UserInfoDAL(folder + "info.db").Create(new MainModel.CarteInfoModel { CarteID = user.ID, Carte = P2PHelper.GetBinaryFormatData(userInfo) });
                CarteOperatingHelper.DownloadCarteImage(folder, userInfo.USER_IDENTITY);
                // The file name is a plus the name, matching the identity that was sent when the
                // card was created.
                Assert.True(File.Exists(folder + "a" + name + ".png"));
            }
            var connection = new SqliteConnection("Data Source=" + folder + "info.db");
            connection.Open();
            var reader = new SqliteCommand("SELECT Carte FROM CarteInfo", connection).ExecuteReader();
            foreach (var name in names)
            {
                Assert.True(reader.Read());
                // The loop expects the rows in the order the names were stored, each one
                // deserializing to that user.
                Assert.Equal(name, ((MainModel.UserInfoModel)new BinaryFormatter().Deserialize(reader.GetStream(0))).REAL_NAME);
            }
            Assert.False(reader.Read());
            Assert.Null(Generic.copyObject2Vo(new SearchUserService().SearchUserByID(-1), new MainModel.UserInfoModel()));
        }
    }
}

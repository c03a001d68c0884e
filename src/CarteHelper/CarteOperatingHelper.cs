/*
 * Downloads a user's card image from the card server into a folder, saving it as the identity plus
 * .png.
 */
using System;
using System.IO;
using System.Net;

namespace Solredex.CC.CarteHelper
{
    public static class CarteOperatingHelper
    {
        public static void DownloadCarteImage(string path, string userIdentity)
        {
            Directory.CreateDirectory(path);
            var server = new Uri(CreateCarteUserControl.Properties.Settings.Default.ccuc_CreateCarteWebService_SearchUserService);
            // The leading slash resolves against the host root, so the service path in the setting
            // is dropped.
            new WebClient().DownloadFile(new Uri(server, "/Cartes/" + userIdentity + ".png"), Path.Combine(path, userIdentity + ".png"));
        }
    }
}

/*
 * Hosts a web page for creating a card inside the control's first tab and turns a card the page
 * reports into a local friend entry. Choosing that tab builds an overlay browser and points it at
 * the page, and a script bridge passes the new card's ID back to the handler. The handler fetches
 * the user through the web service, saves the card to the local database and adds a friend entry.
 * It then shows a notice and reloads the page. The single overlay field is shared by the tab,
 * visibility and bridge handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Solredex.CC.CreateCarteUserControl.CreateCarteWebService;
using Solredex.CC.MainService;
using Solredex.CC.MainModel;
using Solredex.CC.AppStaticHelper;
using Solredex.CC.DigitalHelper;
using Solredex.CC.Protocols;
using System.Windows.Controls.Primitives;
using Solredex.CC.PromptAppWindow;
using PromptWin = System.Windows.Forms;
using Solredex.CC.WebBrowserHelper;

namespace Solredex.CC.CreateCarteUserControl
{
    /// <summary>
    /// CreateCarteTabControl.xaml 的交互逻辑
    /// </summary>
    public partial class CreateCarteTabControl : UserControl
    {
        /// <summary>
        /// The one live overlay, or null when no page is loaded; it is closed and replaced each
        /// time the page loads.
        /// </summary>
        WebBrowserOverlayWF webBrowser;
        public CreateCarteTabControl()
            : base()
        {
            InitializeComponent();
            this.tabControl_CreateCarteControl.SelectionChanged += this.tabControl_CreateCarteControl_SelectionChanged;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.CreateCarteTabControl_IsVisibleChanged);
        }

        /// <summary>
        /// Also called with null arguments to reload the page, since it reads only the tab index
        /// and ignores its arguments.
        /// </summary>
        void tabControl_CreateCarteControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (webBrowser != null)
            {
                // Close the old overlay before building a new one, so only one stays open.
                webBrowser.closeWindow();
                webBrowser = null;
            }
            switch (tabControl_CreateCarteControl.SelectedIndex)
            {
                case 0: LoadCreateCarte();
                    break;
            }
        }

        /// <summary>
        /// Passes the control's visibility on to the overlay through showWindow and hiddenWindow.
        /// </summary>
        void CreateCarteTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (webBrowser != null)
            {
                if ((bool)e.NewValue == true)
                {
                    webBrowser.showWindow();
                }
                else {
                    webBrowser.hiddenWindow();
                }
            }
        }

        /// <summary>
        /// A new Border becomes the tab's content, and the overlay hosts its browser on that
        /// Border.
        /// </summary>
        void LoadCreateCarte() {
            Border border = new Border();
            this.tabItem_CreateCarte.Content = border;
            webBrowser = new WebBrowserOverlayWF(border);
            var browser = webBrowser.WebBrowser;
            browser.IsWebBrowserContextMenuEnabled = false;
            string url = string.Format("{0}/Client/CreatTemplateCard?accountID={1}&r={2}", new Uri(Properties.Settings.Default.ccuc_CreateCarteWebService_SearchUserService).GetLeftPart(UriPartial.Authority), AppStaticData.CurrentUserInfo.ID, Guid.NewGuid().ToString());
            browser.Navigate(new Uri(url));
            var htmlBridge = new HtmlBridge();
            htmlBridge.CreateCarteEvent += new HtmlBridge.CreateCarteDelegate(htmlBridge_CreateCarteEvent);
            // Page script reaches the bridge through ObjectForScripting and sends the created
            // card's ID to the handler below.
            browser.ObjectForScripting = htmlBridge;
        }

        void htmlBridge_CreateCarteEvent(int id)
        {
            // IDs of zero or less are ignored.
            if (id > 0)
            {
                SearchUserService siService = new SearchUserService();
                var result = siService.AddFriendCard(AppStaticData.CurrentUserInfo.ID, id);
                var user = siService.SearchUserByID(id);

                // Copies the service user into the local model, and the null check guards the
                // rest.
                var userInfo = (MainModel.UserInfoModel)Generic.copyObject2Vo(user, new MainModel.UserInfoModel());
                if (userInfo != null)
                {
                    UserInfoDAL df = new UserInfoDAL(Application.Current.Properties["DataBasePath"] + "\\info.db");
                    df.Create(new CarteInfoModel
                    {
                        CarteID = user.ID,
                        Carte = P2PHelper.GetBinaryFormatData(userInfo)
                    });
                    // First throws if no list entry has a null key; that entry holds ungrouped
                    // friends, which matches the null GroupID below.
                    var carteList = AppStaticData.CurrentCarteList.First(m => m.Key == null);
                    var friendControl = new ContactsManagerControl.UserInfoControl();
                    // SEX true picks the women's avatar brush.
                    var avatar = userInfo.SEX ? friendControl.Resources["app_Avatar_WomenBrush"] as ImageBrush : friendControl.Resources["app_Avatar_ManBrush"] as ImageBrush;
                    if (userInfo.Login_state == (int)AccountOnlineState.OnLine)
                    {
                        friendControl.SetAvatar(avatar);
                    }
                    else
                    {
                        // Users who are not online get a greyed avatar.
                        friendControl.SetAvatar(avatar.SetImageGray32Float());
                    }
                    friendControl.m_GroupID = null;
                    friendControl.Tag = userInfo;
                    friendControl.DataContext = userInfo;
                    System.Net.IPEndPoint point = null;
                    if (!string.IsNullOrEmpty(user.Ip))
                    {
                        // The endpoint is left null when no IP is known; an Ip that cannot be
                        // parsed makes IPAddress.Parse throw.
                        point = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(user.Ip), user.Port);
                    }
                    carteList.Value.Add(new FriedCarte()
                    {
                        AccountID = userInfo.ID,
                        GroupID = null,
                        RemotePoint = point,
                        Login_state = userInfo.Login_state == -1 ? ActiveStatus.OffLine : userInfo.Login_state,
                        RealName = userInfo.REAL_NAME,
                        UserAccount = userInfo.USER_IDENTITY,
                        UserInfoControl = friendControl
                    });

                    string appPath = DigitalConvert.ToString(Application.Current.Properties["ApplicationDocumentPath"], "");
                    string path = appPath + "\\Mycc Files\\" + AppStaticData.CurrentUserInfo.USER_IDENTITY + "\\Cartes";
                    CarteHelper.CarteOperatingHelper.DownloadCarteImage(path, userInfo.USER_IDENTITY);

                    var win = new WarningWindow();
                    win.Owner = System.Windows.Application.Current.MainWindow;
                    win.SetWarningText("创建名片成功！");
                    // ShowDialog blocks until the notice is closed, so the reload below waits for
                    // it.
                    win.ShowDialog();

                    friendControl.Refresh(friendControl.m_GroupID);

                    // Reloads the page through the selection handler, which closes this overlay
                    // and builds a new one if the first tab is selected.
                    this.tabControl_CreateCarteControl_SelectionChanged(null, null);
                }
            }
        }
    }
}

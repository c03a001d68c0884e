/*
 * Code-behind for a contact entry that sets its avatar and puts a group's shared contact list in
 * online-first order.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Solredex.CC.AppStaticHelper;
using Solredex.CC.Protocols;

namespace Solredex.CC.ContactsManagerControl
{
    public partial class UserInfoControl : UserControl
    {
        public int? m_GroupID;

        public UserInfoControl()
        {
            InitializeComponent();
        }

        public void SetAvatar(ImageBrush avatar)
        {
            this.border_Avatar.Background = avatar;
        }

        /// <summary>
        /// Puts the group's list in display order, online contacts first.
        /// </summary>
        public void Refresh(int? groupID)
        {
            var carteList = AppStaticData.CurrentCarteList.First(m => m.Key == groupID).Value;
            // OrderBy on a bool is stable and puts false, meaning online, first, so states 0,1,0,1
            // become 1,1,0,0 with relative order kept; ToList runs the query before Clear empties
            // its source.
            var ordered = carteList.OrderBy(m => m.Login_state != (int)AccountOnlineState.OnLine).ToList();
            carteList.Clear();
            // Refilling the same list keeps every holder of that list in sync.
            carteList.AddRange(ordered);
        }
    }
}

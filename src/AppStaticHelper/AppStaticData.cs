/*
 * Holds state shared across the program, namely the signed-in user and the contacts grouped by
 * group id. It also holds two helpers: a reflection copy between objects with matching properties,
 * and a grayscale conversion of an image brush.
 */
using System.Collections.Generic;
using System.Net;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Solredex.CC.AppStaticHelper
{
    /// <summary>
    /// Set by the host program; Key null for the ungrouped contacts.
    /// </summary>
    public static class AppStaticData
    {
        public static MainModel.UserInfoModel CurrentUserInfo;
        /// <summary>
        /// Each entry pairs a group id with its contacts, and UserInfoControl.Refresh finds an
        /// entry by key and reorders its list in place.
        /// </summary>
        public static List<KeyValuePair<int?, List<FriedCarte>>> CurrentCarteList;
    }

    public class FriedCarte
    {
        public int AccountID;
        public int? GroupID;
        public IPEndPoint RemotePoint;
        public int Login_state;
        public string RealName;
        public string UserAccount;
        public ContactsManagerControl.UserInfoControl UserInfoControl;
    }

    public static class Generic
    {
        /// <summary>
        /// Copies source's properties into target's of the same name and type.
        /// </summary>
        public static object copyObject2Vo(object source, object target)
        {
            // A null source returns null and leaves target untouched.
            if (source == null)
            {
                return null;
            }
            foreach (var property in source.GetType().GetProperties())
            {
                // A match needs the same name and the exact property type; fields are never
                // copied, and a property that target lacks is skipped.
                var targetProperty = target.GetType().GetProperty(property.Name, property.PropertyType);
                if (property.CanRead && targetProperty != null && targetProperty.CanWrite)
                {
                    targetProperty.SetValue(target, property.GetValue(source, null), null);
                }
            }
            return target;
        }

        public static ImageBrush SetImageGray32Float(this ImageBrush brush)
        {
            // Returns a new brush and leaves the original unchanged; ImageSource must be a
            // BitmapSource or the cast throws.
            return new ImageBrush(new FormatConvertedBitmap((BitmapSource)brush.ImageSource, PixelFormats.Gray32Float, null, 0));
        }
    }
}

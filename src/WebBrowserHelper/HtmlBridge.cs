/*
 * Forwards CreateCarte calls made through COM to the subscribers of CreateCarteEvent.
 */
using System.Runtime.InteropServices;

namespace Solredex.CC.WebBrowserHelper
{
    [ComVisible(true)]
    public class HtmlBridge
    {
        public delegate void CreateCarteDelegate(int id);

        public event CreateCarteDelegate CreateCarteEvent;

        public void CreateCarte(int id)
        {
            CreateCarteEvent(id);
        }
    }
}

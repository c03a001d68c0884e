/*
 * SOAP client for the card server. The constructor takes the endpoint from settings, and each
 * method sends its arguments through Invoke and casts the first returned value.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Solredex.CC.CreateCarteUserControl.CreateCarteWebService
{
    /// <summary>
    /// Client of the card server's SOAP service.
    /// </summary>
    [WebServiceBinding(Namespace = "http://tempuri.org/")]
    public class SearchUserService : SoapHttpClientProtocol
    {
        public SearchUserService()
        {
            // The setting is read per instance, so a change to it only affects services created
            // afterward.
            Url = Properties.Settings.Default.ccuc_CreateCarteWebService_SearchUserService;
        }

        [SoapDocumentMethod("http://tempuri.org/AddFriendCard")]
        public bool AddFriendCard(int accountID, int carteID)
        {
            return (bool)Invoke("AddFriendCard", new object[] { accountID, carteID })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/SearchUserByID")]
        public UserInfoModel SearchUserByID(int id)
        {
            return (UserInfoModel)Invoke("SearchUserByID", new object[] { id })[0];
        }
    }

    /// <summary>
    /// The XML type name maps the server's search result onto this class, which adds the contact's
    /// address and port to the base model.
    /// </summary>
    [XmlType("SearchUserInfoModel")]
    public class UserInfoModel : MainModel.UserInfoModel
    {
        public string Ip { get; set; }
        public int Port { get; set; }
    }
}

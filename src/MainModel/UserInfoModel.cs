/*
 * Models for a user and for a stored card; the user model is serializable so that it can become
 * the bytes kept in a card's Carte.
 */
using System;

namespace Solredex.CC.MainModel
{
    [Serializable]
    public class UserInfoModel
    {
        public int ID { get; set; }
        public string USER_IDENTITY { get; set; }
        public string REAL_NAME { get; set; }
        public bool SEX { get; set; }
        public int Login_state { get; set; }
    }

    public class CarteInfoModel
    {
        public int CarteID { get; set; }
        public byte[] Carte { get; set; }
    }
}

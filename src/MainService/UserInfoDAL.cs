/*
 * Writes card records to a SQLite file whose path is given at construction, opening a new
 * connection for each call.
 */
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    public class UserInfoDAL
    {
        string m_DataBasePath;

        public UserInfoDAL(string dataBasePath)
        {
            m_DataBasePath = dataBasePath;
        }

        public void Create(CarteInfoModel model)
        {
            using (var connection = new SqliteConnection("Data Source=" + m_DataBasePath))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // Both statements run in one command, so the table is created on first use;
                // CarteID has no key constraint, so a repeated id adds another row.
                command.CommandText = "CREATE TABLE IF NOT EXISTS CarteInfo (CarteID INTEGER, Carte BLOB); INSERT INTO CarteInfo VALUES ($id, $carte)";
                command.Parameters.AddWithValue("$id", model.CarteID);
                command.Parameters.AddWithValue("$carte", model.Carte);
                command.ExecuteNonQuery();
            }
        }
    }
}

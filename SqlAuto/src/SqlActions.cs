/*
 * Runs one text SQL query against the given server and database as the SQL login sa, and loads the
 * whole result into a DataTable. It then copies that result into a row-by-column string array,
 * logging each step through FileActions.WriteInAFile. The connection, command and adapter are
 * disposed right after the fill, before any conversion starts.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using FileAuto;
namespace SqlAuto
{
    public class SqlActions
    {
        /// <summary>
        /// Returns the caller's sqlResultGlobal unchanged when the query yields no rows, a new
        /// array sized rows by columns otherwise, and an empty 0 by 0 array on any exception.
        /// </summary>
        public static string[,] RunASqlQuery(string sqlQuery, string server, string database, string password, string[,] sqlResultGlobal)
        {
            DataTable dataTable = new DataTable();
            try
            {

                //Prepare the Sql credentials to connect to a database in a server
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
                connectionBuilder.DataSource = server;
                connectionBuilder.InitialCatalog = database;
                connectionBuilder.UserID = "sa";
                connectionBuilder.Password = password;
                string connectionCredentialsString = connectionBuilder.ConnectionString;

                // The logged line names server, database and user but leaves out the password.
                FileActions.WriteInAFile("Credentials Server=" + server + ";Database=" + database + ";User ID=sa;", "blue", true, true, false);

                //Now connect and get the result

                using (SqlConnection sqlConnection = new SqlConnection(connectionCredentialsString))
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())//it is IDisposable, that is why we should wrap it
                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlCommand))
                {

                    sqlCommand.CommandText = sqlQuery;
                    sqlCommand.CommandType = CommandType.Text;
                    sqlConnection.Open();
                    // Fill reads every result row into dataTable at once, so a large result is
                    // held fully in memory.
                    dataAdapter.Fill(dataTable);
                    sqlConnection.Close();
                }

                if (dataTable.Rows.Count == 0)
                {

                    FileActions.WriteInAFile("Query returned does not have rows", "blue", true, true, false);
                }
                else
                {
                    FileActions.WriteInAFile("Query returns rows", "blue", true, true, false);
                    // Column names are only logged; the returned array holds cell values with no
                    // header row.
                    string[] columnNames = dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

                    string header = String.Join(",", columnNames);

                    FileActions.WriteInAFile("header" + header, "blue", true, true, false);

                    FileActions.WriteInAFile("Writing each row", "blue", true, true, false);
                    int rowIndex = 0;

                    // A result of 3 rows and 2 columns gives a new 3 by 2 array, replacing the
                    // passed-in array rather than writing into it.
                    sqlResultGlobal = new string[dataTable.Rows.Count, dataTable.Columns.Count];

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        FileActions.WriteInAFile("Get each rows columns as a string (casting null into the nil (empty) string", "blue", true, true, false);
                        for(int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
                        {
                            // DBNull converts to an empty string, so a NULL cell and an empty text
                            // cell come out the same.
                            sqlResultGlobal[rowIndex, columnIndex] = dataRow[columnIndex].ToString();
                            FileActions.WriteInAFile("j = " + rowIndex + " i = " + columnIndex + " Value: " + sqlResultGlobal[rowIndex, columnIndex], "blue", true, true, false);
                        }
                        rowIndex++;
                    }
                }

                return sqlResultGlobal;
            } 
            catch (Exception e)
            {
                FileActions.WriteInAFile("Exception " + e, "blue", true, true, false);
                // The error goes only to the log, and the caller gets an array with no cells.
                return new string[0, 0];
            }

        }

    }
}

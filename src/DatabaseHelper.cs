/*
 * Keeps ResellerUser records in a local SQLite file behind one shared async connection. The
 * constructor opens or creates the file and blocks until the table exists, so every method can
 * query it right away.
 */
using VELVERO.Models;
using SQLite;

namespace VELVERO
{
    public class DatabaseHelper
    {
        readonly SQLiteAsyncConnection _database;
        public DatabaseHelper(string dbPath)
        {
            // FullMutex serialises use of the shared connection across threads.
            var flags = SQLite.SQLiteOpenFlags.Create | SQLite.SQLiteOpenFlags.ReadWrite | SQLite.SQLiteOpenFlags.FullMutex;
            _database = new SQLiteAsyncConnection(dbPath, flags);
            
            _database.CreateTableAsync<ResellerUser>().Wait();
        }

        public Task<List<ResellerUser>> GetUsersAsync()
        {
            return _database.Table<ResellerUser>().ToListAsync();
        }

        public Task<ResellerUser> GetUserAsync(string msisdn)
        {
            return _database.Table<ResellerUser>().Where(i => i.Msisdn == msisdn).FirstOrDefaultAsync();
        }

        public async Task<int> SaveUserAsync(ResellerUser user)
        {
            // A stored row with the same Msisdn means update; otherwise the user is inserted.
            if (GetUserAsync(user.Msisdn).Result != null)
            {
                return await _database.UpdateAsync(user);
            }
            else
            {
                return await _database.InsertAsync(user);
            }
        }

        public Task<int> DeleteUserAsync(ResellerUser user)
        {
            return _database.DeleteAsync(user);
        }
    }
}

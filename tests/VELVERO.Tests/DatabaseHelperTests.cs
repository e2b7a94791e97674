using VELVERO.Models;
using Xunit;

namespace VELVERO.Tests;

public class DatabaseHelperTests
{
    [Fact]
    public async Task EditedCredentialsReplaceTheStoredOnes()
    {
        var db = new DatabaseHelper(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3"));
        // As the approval popup stores them, then as the edit page saves them with the found Id.
        await db.SaveUserAsync(new ResellerUser { Msisdn = "71234567", Username = "amy", Password = "one" });
        var found = await db.GetUserAsync("71234567");
        await db.SaveUserAsync(new ResellerUser { Id = found.Id, Msisdn = "71234567", Username = "amy2", Password = "two" });

        var read = await db.GetUserAsync("71234567");
        Assert.Equal(("amy2", "two"), (read.Username, read.Password));
        Assert.Single(await db.GetUsersAsync());
    }
}

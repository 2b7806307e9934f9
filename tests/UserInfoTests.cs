/*
 * Runs UserInfoBLL and CommonSqlHelper against the SqlServer listener, which the static
 * constructor starts once and points DbConnString.ConnString at. All tests share that database,
 * and rows they add stay there. So each test compares counts with one taken at its start and
 * checks only ids it inserted itself.
 */
using System;
using System.Collections;
using System.Linq;
using BLL;
using Common;
using Model;
using Xunit;

// The only tests that use the stand-in and DbConnString.ConnString; xunit runs one class's tests one at a time.
public class UserInfoTests
{
    static UserInfoTests()
    {
        // Port 0 lets the listener take a free port. UserInfo.sql, read from the test output
        // folder, runs before any connection is accepted.
        int port = SqlServer.Start(0, System.IO.Path.Combine(AppContext.BaseDirectory, "UserInfo.sql"));
        DbConnString.ConnString = "Data Source=127.0.0.1," + port + ";User ID=sa;Password=stand-in";
    }

    readonly UserInfoBLL bll = new UserInfoBLL();

    [Fact]
    public void SavesGetsUpdatesAndDeletes()
    {
        bll.Insert(new UserInfo { UserName = "Ann" });
        int second = bll.Insert(new UserInfo { UserName = "Bob" });
        Assert.Equal("Bob", bll.Get(second).UserName);
        Assert.True(bll.Update(new UserInfo { UserId = second, UserName = "Rob" }));
        Assert.Equal("Rob", bll.Get(second).UserName);
        Assert.True(bll.Delete(second));
        Assert.Null(bll.Get(second));
        // After the delete, no row matches second, so both affected-row counts are 0 and Update
        // and Delete return false.
        Assert.False(bll.Update(new UserInfo { UserId = second, UserName = "Rob" }));
        Assert.False(bll.Delete(second));
    }

    [Fact]
    public void CountsAndPagesInUserIdOrder()
    {
        int all = bll.GetCount(new Hashtable());
        var filter = new Hashtable { { "UserName", "Page" } };
        int a = bll.Insert(new UserInfo { UserName = "Page" });
        int b = bll.Insert(new UserInfo { UserName = "Page" });
        bll.Insert(new UserInfo { UserName = "Other" });
        int c = bll.Insert(new UserInfo { UserName = "Page" });
        Assert.Equal(all + 4, bll.GetCount(new Hashtable()));
        Assert.Equal(3, bll.GetCount(filter));
        Assert.Equal(new[] { a, b }, bll.GetList(filter, "UserId", 1, 2).Select(u => u.UserId));
        // first is 1-based: the filtered rows in UserId order are a, b and c, so a page starting
        // at row 3 holds only c.
        Assert.Equal(new[] { c }, bll.GetList(filter, "UserId", 3, 2).Select(u => u.UserId));
    }

    [Fact]
    public void GetSqlCountCountsRowsOfTheWhere()
    {
        int all = bll.GetCount(new Hashtable());
        bll.Insert(new UserInfo { UserName = "Counted" });
        Assert.Equal(all + 1, CommonSqlHelper.GetSqlCount(DbConnString.ConnString, "UserInfo", string.Empty));
        Assert.Equal(1, CommonSqlHelper.GetSqlCount(DbConnString.ConnString, "UserInfo", "UserName='Counted'"));
    }
}

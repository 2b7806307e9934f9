/*
 * Checks the Common helpers without a database: the SqlParameter formatter, the weekday helpers
 * and the values WebConfig exposes.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Xunit;

public class CommonTests
{
    [Fact]
    public void GetSqlParameterJoinsNamesAndValues()
    {
        Assert.Equal("@a:1,@b:x", CommonSqlHelper.GetSqlParameter(new[] { new SqlParameter("@a", 1), new SqlParameter("@b", "x") }));
    }

    [Fact]
    public void DateHelperTellsWeekendsAndNamesWeekdays()
    {
        // The first two dates fall on a Saturday and a Sunday, and the third on the following
        // Monday.
        Assert.True(DateHelper.IsWeekEnd(new DateTime(2026, 12, 12)));
        Assert.True(DateHelper.IsWeekEnd(new DateTime(2026, 12, 13)));
        Assert.False(DateHelper.IsWeekEnd(new DateTime(2026, 12, 14)));
        Assert.Equal("星期一星期二星期三星期四星期五星期六星期天", string.Concat(Enumerable.Range(1, 7).Select(DateHelper.GetWeekName)));
        // 0 lies outside 1 to 7 yet still gives the Monday name, the same as 1.
        Assert.Equal("星期一", DateHelper.GetWeekName(0));
    }

    [Fact]
    public void WebConfigReadsTheConfigFile()
    {
        Assert.Equal(new[] { "admin", "boss", "hr1", "hr1,hr2" }, new[] { WebConfig.CurrentUser, WebConfig.SpecialUser, WebConfig.VacationSpecialUser, WebConfig.HRs });
        Assert.Equal(30, WebConfig.HighestLimit);
        Assert.Null(WebConfig.AdvanceVacation);
    }
}

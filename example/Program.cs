/*
 * Drives UserInfoBLL end to end against the database named by DbConnString. The inserted ids drive
 * the later rename and delete, and the total count bounds the paging loop. It then prints
 * WebConfig and DateHelper values.
 */
using System;
using System.Collections;
using BLL;
using Common;
using Model;

// A caller of the library: adds the names given, lists the users two a page, renames the first and deletes the last.
class Program
{
    static void Main(string[] args)
    {
        UserInfoBLL bll = new UserInfoBLL();
        int[] ids = Array.ConvertAll(args, name => bll.Insert(new UserInfo { UserName = name }));
        Console.WriteLine("added: " + string.Join(", ", ids));
        int count = bll.GetCount(new Hashtable());
        Console.WriteLine("count: " + count);
        // first is the 1-based row where each page of two starts. With 5 users it takes 1, 3 and
        // 5, printed as pages 1, 2 and 3.
        for (int first = 1; first <= count; first += 2)
        {
            foreach (UserInfo user in bll.GetList(new Hashtable(), "UserId", first, 2))
            {
                Console.WriteLine("page " + (first + 1) / 2 + ": " + user.UserId + " " + user.UserName);
            }
        }
        if (ids.Length > 0)
        {
            Console.WriteLine("renamed " + ids[0] + ": " + bll.Update(new UserInfo { UserId = ids[0], UserName = args[0] + "2" }));
            Console.WriteLine("deleted " + ids[ids.Length - 1] + ": " + bll.Delete(ids[ids.Length - 1]));
            Console.WriteLine("count: " + bll.GetCount(new Hashtable()));
        }
        // DayOfWeek counts Sunday as 0, so Sunday is passed as 7, the last of GetWeekName's 1 to
        // 7, and Monday to Saturday stay 1 to 6.
        int day = (int)DateTime.Today.DayOfWeek;
        Console.WriteLine("CurrentUser: " + WebConfig.CurrentUser + ", today: " + DateHelper.GetWeekName(day == 0 ? 7 : day) + ", weekend: " + DateHelper.IsWeekEnd(DateTime.Today));
    }
}

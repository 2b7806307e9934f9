/*
 * Loads six settings from the appSettings section once, in a static constructor that runs before
 * any member is first used, and keeps them in static fields shared across the application. Each
 * key is read only when present, so a missing key leaves its string null or the limit at zero. The
 * public setters let code replace a value at run time, and every later caller sees that change.
 */
namespace Common
{
    using System;
    using System.Configuration;

    public class WebConfig
    {
        private static string _currentUser;
        private static string _specialUser;
        private static string _vacationSpecialUser;
        private static int _highestLimit;
        private static string _hrs;
        private static string _advanceVacation;

        static WebConfig()
        {
            // The null check only separates a missing key from a present one; a key with an empty
            // value is stored as an empty string.
            if (ConfigurationManager.AppSettings["CurrentUser"] != null)
            {
                CurrentUser =ConfigurationManager.AppSettings["CurrentUser"].ToString();
            }
            if (ConfigurationManager.AppSettings["SpecialUser"] != null)
            {
                SpecialUser = ConfigurationManager.AppSettings["SpecialUser"].ToString();
            }
            if (ConfigurationManager.AppSettings["VacationSpecialUser"] != null)
            {
                VacationSpecialUser = ConfigurationManager.AppSettings["VacationSpecialUser"].ToString();
            }
            if (ConfigurationManager.AppSettings["HighestLimit"] != null)
            {
                // Convert.ToInt32 throws FormatException or OverflowException for text that is not
                // a 32-bit integer, such as an empty value or "12a"; thrown inside the static
                // constructor, it surfaces as TypeInitializationException and leaves the whole
                // class unusable.
                HighestLimit = Convert.ToInt32(ConfigurationManager.AppSettings["HighestLimit"]);
            }
            if (ConfigurationManager.AppSettings["HRs"] != null)
            {
                HRs = ConfigurationManager.AppSettings["HRs"].ToString();
            }
            if (ConfigurationManager.AppSettings["AdvanceVacation"] != null)
            {
                AdvanceVacation = ConfigurationManager.AppSettings["AdvanceVacation"].ToString();
            }
        }
        /// <summary>
        /// 当前用户
        /// </summary>
        public static string CurrentUser
        {
            get
            {
                return _currentUser;
            }
            set
            {
                _currentUser = value;
            }
        }   
        /// <summary>
        /// 特权员工
        /// </summary>
        public static string SpecialUser
        {
            get
            {
                return _specialUser;
            }
            set
            {
                _specialUser = value;
            }
        }
        /// <summary>
        /// 特权员工（请假）
        /// </summary>
        public static string VacationSpecialUser
        {
            get
            {
                return _vacationSpecialUser;
            }
            set
            {
                _vacationSpecialUser = value;
            }
        }
        /// <summary>
        /// Stays 0 when the HighestLimit key is absent.
        /// </summary>
        public static int HighestLimit
        {
            get
            {
                return _highestLimit;
            }
            set
            {
                _highestLimit = value;
            }
        }      

        public static string HRs
        {
            get
            {
                return _hrs;
            }
            set
            {
                _hrs = value;
            }
        }
        public static string AdvanceVacation
        {
            get
            {
                return _advanceVacation;
            }
            set
            {
                _advanceVacation = value;
            }
        }
    }
}

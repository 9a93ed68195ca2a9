/*
 * Holds three values fixed at construction: the last authentication date, the last startup date
 * and a day count. The dates are kept as strings. Every setter is private, so outside code can
 * read the values but never change them after the constructor runs.
 */
namespace TigerSwLoadUtils.Authentication
{
    public class AuthenticationParameters
    {
        #region Private members

        private string _lastAuthenticationDate;
        private string _lastStartupDate;
        private int _maxDays;

        #endregion

        #region Public properties

        public string LastAuthenticationDate
        {
            get { return _lastAuthenticationDate; }
            private set { _lastAuthenticationDate = value; }
        }

        public string LastStartupDate
        {
            get { return _lastStartupDate; }
            private set { _lastStartupDate = value; }
        }

        public int MaxDays
        {
            get { return _maxDays; }
            private set { _maxDays = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The dates are stored exactly as given, including null or empty text. Nothing here parses
        /// or checks them, so their format is left to the code that creates and reads this object.
        /// </summary>
        public AuthenticationParameters(string lastAuthenticationDate, string lastStartupDate, int maxDays)
        {
            this.LastAuthenticationDate = lastAuthenticationDate;
            this.LastStartupDate = lastStartupDate;
            this.MaxDays = maxDays;
        } 
        
        #endregion
    }
}

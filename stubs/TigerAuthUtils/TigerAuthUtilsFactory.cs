// STAND-IN: the maker's one-time-password (sign-in) service is not part of this repository and is
// not rebuilt. This small library only lets FTPConnection's FACTORY login run: its "passwords" are
// a plain, invented derivation of the inputs and have nothing to do with any real algorithm.
using System;
using System.Text;
using TigerAuthUtils.Interfaces;

namespace TigerAuthUtils
{
    public static class TigerAuthUtilsFactory
    {
        public static IOTPUtils GetOTPUtils(string userName)
        {
            return new StandInOTPUtils(userName);
        }
    }

    /// <summary>
    /// Gives "otp-" followed by eight hex digits of a simple sum over the user name and the inputs.
    /// </summary>
    internal class StandInOTPUtils : IOTPUtils
    {
        private readonly string m_userName;

        public event DebugInfoEventHandler DebugInfoEvent;

        public StandInOTPUtils(string userName)
        {
            m_userName = userName ?? string.Empty;
        }

        public string CreateOTP(string s1)
        {
            return CreateOTP(s1, string.Empty, string.Empty);
        }

        public string CreateOTP(string s1, string s2, string s3)
        {
            uint sum = 17;
            foreach (byte b in Encoding.UTF8.GetBytes(m_userName + "|" + s1 + "|" + s2 + "|" + s3))
            {
                sum = unchecked(sum * 31 + b);
            }
            string otp = "otp-" + sum.ToString("x8");
            DebugInfoEvent?.Invoke(this, "Stand-in OTP created for " + m_userName);
            return otp;
        }
    }
}

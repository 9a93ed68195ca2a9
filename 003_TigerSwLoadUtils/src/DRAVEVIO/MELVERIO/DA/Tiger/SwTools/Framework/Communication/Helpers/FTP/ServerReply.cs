/*
 * Parses one FTP server reply line into its three-digit code and that code's category and detail.
 * The constructor takes the first three characters, checks that they form an integer, and looks up
 * the matching ReturnCode. It then uses the code's first digit to find the type and its second
 * digit to index the detail table.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{
    using System;

    using System.Collections.Generic;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;

    internal class ServerReply
    {
        #region Variables

        private string _reply;
        private ReturnCode _code;
        private ReturnCodeType _type;
        private ReturnCodeDetail _detail;

        private List<string> _additionalValues = new List<string>();

        #endregion

        #region Functions

        public ServerReply(string reply)
        {
            Reply = reply;
            // A reply shorter than three characters makes Substring throw
            // ArgumentOutOfRangeException before the integer check. Example: "226 Transfer
            // complete" gives "226".
            string code = reply.Substring(0, 3);
            int value;

            // int.TryParse allows a leading sign and surrounding whitespace, so text such as " 22"
            // or "-22" also passes this check.
            if (int.TryParse(code, out value))
                Code = ReturnCodeManager.GetReturnCode(code); 
            else
                throw new Exception(string.Format("{0} is not valid integer number!", code));

            // Example: for code 226, the type is looked up with "2" and the detail with the second
            // digit, also "2".
            Type = ReturnCodeTypeManager.GetReturnCodeType(Code.Code[0].ToString());
            Detail = (ReturnCodeDetail)ReturnCodeDetailManager.ReturnCodeDetails[Code.Code[1].ToString()];
        }

        public override string ToString()
        {
            return Reply;
        }

        #endregion

        #region Properties

        public string Reply
        {
            get { return _reply; }
            private set { _reply = value; }
        }

        public ReturnCode Code
        {
            get { return _code; }
            private set { _code = value; }
        }

        public ReturnCodeType Type
        {
            get { return _type; }
            private set { _type = value; }
        }

        public ReturnCodeDetail Detail
        {
            get { return _detail; }
            private set { _detail = value; }
        }

        /// <summary>
        /// There is no setter, but the returned list itself can be changed, so values are added
        /// through it.
        /// </summary>
        public List<string> AdditionalValues
        {
            get { return _additionalValues;}
        }

        #endregion
    }
}

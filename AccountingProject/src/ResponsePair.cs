/*
 * Carries an operation's outcome: result tells success or failure, and message explains a failure
 * or stays empty.
 */
namespace AccountingProject
{
    class ResponsePair
    {
        public bool result;
        public string message = "";
        public ResponsePair(bool res, string msg)
        {
            this.result = res;
            this.message = msg;
        }
        public ResponsePair(bool res)
        {
            this.result = res;
            this.message = "";
        }
    }
}

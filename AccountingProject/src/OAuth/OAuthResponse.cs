using System;
using System.Collections.Generic;

namespace OAuth
{
    /// <summary>
    /// Holds the key/value pairs of a reply in the form "a=1&amp;b=2".
    /// </summary>
    public class OAuthResponse
    {
        private Dictionary<string, string> _params;
        //For access to all the text of the response
        public string AllText { get; set; }

        //For reading values by key
        public string this[string ix]
        {
            get { return _params[ix]; }
        }


        //Constructor that builds up the parameters 
        public OAuthResponse(string alltext)
        {
            AllText = alltext;
            _params = new Dictionary<string, string>();
            //splitting each value into an array
            string[] alloutput = alltext.Split('&');
            //sbudividing into keys and values now
            foreach (string item in alloutput)
            {
                string[] param = item.Split('=');
                // Each pair needs an '=' or this throws; a repeated key also throws, and anything
                // after a second '=' is dropped.
                _params.Add(param[0], param[1]);
            }
        }
    }
}

/*
 * Pairs a user id with a CallManagerMessageType and converts it to and from JSON with
 * Newtonsoft.Json, so text from ToJson can be fed back to Parse.
 */
using System;

using Newtonsoft.Json;


namespace lanviNix
{
    public class CallManagerMessage
    {
        private string _UserId;
        private CallManagerMessageType _Type;

        public CallManagerMessage()
        {

        }

        /// <summary>
        /// Returns null for the JSON text null; malformed text makes Newtonsoft throw rather than
        /// return.
        /// </summary>
        public static CallManagerMessage Parse(string json) => (CallManagerMessage)JsonConvert.DeserializeObject(json, typeof(CallManagerMessage));
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public CallManagerMessageType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string ToJson() => JsonConvert.SerializeObject(this);

        public override string ToString()
        {
            return $"UserId : {UserId}, Type : {Type}";
        }
    }
}

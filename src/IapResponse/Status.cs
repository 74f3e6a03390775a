/*
 * Serializable code-and-message pair in a shape JsonUtility can fill from JSON; ToString prints
 * both fields on separate lines under a "[Status]" header.
 */
using System;
using System.Text;

namespace IapResponse
{
    [Serializable]
    public class Status
    {
        public string code;
        public string message;

        public Status()
        {
        }

        public string ToString()
        {
            StringBuilder builder = new StringBuilder("[Status]\n");
            builder.Append("code: " + this.code + "\n");
            builder.Append("message: " + this.message + "\n");
            return builder.ToString();
        }
    }
}

/*
 * Serializable holder for an error reply's request id, code and message, which OneStoreIapManager
 * fills from JSON with JsonUtility; ToString prints each field on its own line under an "[Error]"
 * header.
 */
using System;
using System.Text;

namespace IapError
{
    [Serializable]
	public class Error
	{
		public string requestId; // Response Request Id
		public string errorCode; // 에러 코드
		public string errorMessage; // 에러 메시지

        public Error()
        {
        }

		public string ToString()
		{
			StringBuilder builder = new StringBuilder("[Error]\n");
			builder.Append("requestId: " + this.requestId + "\n");
			builder.Append("errorCode: " + this.errorCode + "\n");
			builder.Append("errorMessage: " + this.errorMessage + "\n");
			return builder.ToString();
		}
	}
}

/*
 * A value type that pairs a numeric email id with its uid string.
 */
namespace Pop3
{
	public struct EmailUid
	{
		public int EmailId;
		public string Uid;

		public EmailUid(int EmailId,string Uid)
		{
			this.EmailId = EmailId;
			this.Uid = Uid;
		}
	
	}
}

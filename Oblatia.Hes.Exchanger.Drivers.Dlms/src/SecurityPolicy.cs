namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
	/// <summary> 
	/// Security policy specifies messages sent by associated parties to each 
	/// other. Messages can be authenticated, encrypted, 
	/// or both authenticated and encrypted. 
	/// </summary>
	public enum SecurityPolicy
	{
		/// <summary>
		/// The numbers are stored, so existing values must keep their numbers. This value means
		/// messages are authenticated but not encrypted.
		/// </summary>
		Authentication = 0,

		/// <summary> 
		/// All requests that are marked to be encrypted are sent as encrypted. 
		/// </summary> 
		Encryption = 1,

		/// <summary> 
		/// All requests that are marked to be encrypted are sent as authenticated and encrypted.
		/// </summary> 
		AuthenticationEncryption = 2
	}
}

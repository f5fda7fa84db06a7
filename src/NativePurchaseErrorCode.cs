/// <summary>
/// Lists the outcomes a native store purchase can report. Not_An_Error means success, and the rest
/// name failures from the network, the user, the billing service or verification.
/// </summary>
public enum NativePurchaseErrorCode {
	Not_An_Error,					// No error
	Error_Base,						// Internal base error
	No_Internet,					// Network is unavailable
	User_Cancelled,					// User cancels
	Missing_Token,					// Token is missing (Google Play Only)
	Remote_Exception,				// Billing service exception
	Bad_Response,					// Bad server response
	Verification_Failed,			// Verification of purchase failed
	Send_Intent_Failed,				// Google form error
	Unkown_Purchase_Response,
	Unknown,						// Unknown error
	iOS_error,						// iOS purchase error (Apple Store Only)
	Not_Initialized					// Billing service not initialized
}

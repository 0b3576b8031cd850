// Stand-in for the app store's billing (not rebuilt here): every purchase is answered unpaid, and
// the answer is printed. Only a test's own call may set answerPaid.
using System;

public static class Store {
	public static bool answerPaid;

	public static bool Buy(string productId) {
		Console.WriteLine("store: " + productId + (answerPaid ? " paid" : " unpaid"));
		return answerPaid;
	}
}

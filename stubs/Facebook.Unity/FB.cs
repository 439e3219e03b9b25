// Billing stand-in for the Facebook SDK's FB.Canvas.Pay (not the SDK, no network): it records and
// logs what it was asked and always answers unpaid, through the callback it is given.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface IPayResult : IResult
    {
    }

    public static class FB
    {
        public static class Canvas
        {
            public static readonly List<(string product, string action, int quantity)> asked = new List<(string product, string action, int quantity)>();

            public static void Pay(
                string product,
                string action,
                int quantity,
                int? quantityMin,
                int? quantityMax,
                string requestId,
                string pricepointId,
                string testCurrency,
                FacebookDelegate<IPayResult> callback)
            {
                asked.Add((product, action, quantity));
                UnityEngine.Debug.Log("Pay asked: " + product + " " + action + " " + quantity);
                callback(new PayResult());
            }
        }

        private class PayResult : IPayResult
        {
            public string Error
            {
                get { return "No payment was made: this build has no billing."; }
            }

            public string RawResult
            {
                get { return null; }
            }
        }
    }
}

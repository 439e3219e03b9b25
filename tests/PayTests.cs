/*
 * Types a product and presses Call Pay through GUILayout during one frame, then checks that the
 * canvas pay request got the product and that the unpaid error answer is kept.
 */
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

public class PayTests
{
    [Fact]
    public void CallPaySendsTheTypedProductAndShowsTheUnpaidAnswer()
    {
        GameLoop.Clear();
        Pay pay = new GameObject("Pay").AddComponent<Pay>();
        GUILayout.typing = "coins";
        GUILayout.pressing = "Call Pay";
        GameLoop.Frame();
        Assert.Equal(("coins", "purchaseitem", 1), FB.Canvas.asked[FB.Canvas.asked.Count - 1]);
        Assert.StartsWith("Error Response: No payment was made", pay.LastResponse);
    }
}

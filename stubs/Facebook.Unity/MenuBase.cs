// Stand-in for the Facebook SDK example's MenuBase (not the SDK's): the example screens draw
// through the UnityEngine stand-in's GUILayout in each OnGUI pass and keep the last answer.
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal abstract class MenuBase : MonoBehaviour
    {
        public string LastResponse { get; private set; }

        protected abstract void GetGui();

        private void OnGUI()
        {
            GetGui();
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void HandleResult(IResult result)
        {
            LastResponse = string.IsNullOrEmpty(result.Error) ? "Success Response: " + result.RawResult : "Error Response: " + result.Error;
        }
    }
}

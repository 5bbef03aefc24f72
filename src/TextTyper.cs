using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into the Text beside it one letter at a time. A new message replaces one that is
/// still being typed.
/// </summary>
public class TextTyper : MonoBehaviour {

    public float letterDelay = 0.05f;
    Text textField;

    void Awake()
    {
        textField = GetComponent<Text>();
    }

    public void SetTypeWriterText(string message)
    {
        StopAllCoroutines();
        StartCoroutine(TypeText(message));
    }

    IEnumerator TypeText(string message)
    {
        textField.text = string.Empty;
        foreach (char letter in message)
        {
            textField.text += letter;
            yield return new WaitForSeconds(letterDelay);
        }
    }
}

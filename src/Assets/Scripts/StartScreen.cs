/*
 * Blinks a text until any key is held, then fades out the screen image, starts the game half a
 * second later and hides itself. Update records the key press, but the blink loop checks it only
 * between full two-second fade cycles, so starting can lag by up to two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    [SerializeField]
    private Text text;

    [SerializeField]
    private Image image;

    [SerializeField]
    private GameController gameController;

    private bool keyPressed;

    private void Start()
    {
        StartCoroutine(BlinkText());
    }

    private void Update()
    {
        if (Input.anyKey)
            keyPressed = true;
    }

    IEnumerator BlinkText()
    {
        while (!keyPressed)
        {
            text.CrossFadeAlpha(0f, 1f, true);
            yield return new WaitForSeconds(1f);
            text.CrossFadeAlpha(1f, 1f, true);
            yield return new WaitForSeconds(1f);
        }

        image.CrossFadeAlpha(0f, 0.5f, true);

        yield return new WaitForSeconds(0.5f);

        gameController.StartGame();

        StopCoroutine(BlinkText());
        gameObject.SetActive(false);
    }
}

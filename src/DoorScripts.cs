/*
 * Lets the player tap a door sprite to toggle it open or closed, and shows the next-scene button
 * only while the door is open. Pressing that button saves state, closes the splash and shows an
 * ad. It then loads nextSceneName after two seconds. The stop flag lets this sequence run only
 * once per instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class DoorScripts : MonoBehaviour
{
    public GameObject openDoor;
    public GameObject closeDoor;

    [Header("For loading Next Scene")]
    public Button nextButton;
    public string nextSceneName;

    [Header("For Sounds")]
    public AudioClip openingSound;
    public AudioClip closingSound;

    bool stop;

    private void Start()
    {
        nextButton.onClick.AddListener(() => { GoToNextScene(); });
        // Starts closed, so the button is hidden and the closing sound plays on load.
        lockTheDoor();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks while a UI object is selected are left to the UI.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                return;
            }
            Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Drops the camera's z so the point is compared in the sprites' plane.
            temp.z = 0;
            if (closeDoor.activeSelf)
            {
                if (closeDoor.GetComponent<SpriteRenderer>().bounds.Contains(temp))
                {
                    openTheDoor();
                }
            }
            else
            {
                if (openDoor.GetComponent<SpriteRenderer>().bounds.Contains(temp))
                {
                    lockTheDoor();
                }
            }
        }
    }

    void lockTheDoor()
    {
        SoundManager.instance.PlayEffect(closingSound);
        closeDoor.SetActive(true);
        openDoor.SetActive(false);
        nextButton.gameObject.SetActive(false);
    }

    void openTheDoor()
    {
        SoundManager.instance.PlayEffect(openingSound);
        closeDoor.SetActive(false);
        openDoor.SetActive(true);
        nextButton.gameObject.SetActive(true);
    }
    /// <summary>
    /// Static, so the count carries across scenes and door instances.
    /// </summary>
    public static int AdsCount = 0;
    void GoToNextScene()
    {
        if (!stop)
        {
            stop = true;
            SoundManager.instance.PlayEffect(SoundManager.instance.buttonClick);
            StateSaverAndLoader.instance.SaveTheState();
            SplashController.instance.CloseSplash();
            ShowAds();
            StartCoroutine(goToNext());
        }
    }

    IEnumerator goToNext()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadSceneAsync(nextSceneName);
    }
    void ShowAds()
    {
        AdsCount++;
        // Multiples of 5 are checked first: counts 1 to 6 give fb, image, fb, image, vungle,
        // image.
        if (AdsCount % 5 == 0)
        {
            TsAdsManager.showvungleAds();
        }
        else if (AdsCount % 2 == 0)
        {
            FindObjectOfType<ShowImage>().showimage();
        }
        else
        {
            TsAdsManager.showfb();
        }
    }

}

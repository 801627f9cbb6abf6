/*
 * EndGame fires the animator's EndGame trigger, makes the CanvasGroup interactable and
 * raycast-blocking, and selects the quit button in the EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EndGameManager : MonoBehaviour
{
    Animator menuAnim;

    void Awake()
    {
        menuAnim = GetComponent<Animator>();
    }

    public void EndGame()
    {
        menuAnim.SetTrigger("EndGame");
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("end_button_quit"));              
    }
}

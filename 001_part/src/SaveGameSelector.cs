/*
 * Builds the save list on start, grouping saves by game and numbering each group, and closes
 * through the back button or the UI cancel action. Closing raises the exit event right away, plays
 * every out-animation, and deactivates the object once all of them report done. The gamepad
 * controls are created once, subscribed on each enable and unsubscribed on each disable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using NormeRio.Localization;

public class SaveGameSelector : MonoBehaviour
{
    public IntroScreen introScreen;

    public RectTransform container;
    public GameObject saveGamePrefab;
    public GameObject saveGameContainerPrefab;
    public EntryAnimBase[] anims;
    public SwitchableButton btn_Back;
    public Button btn_ClickableBackground;
    public Button buttonToSelectOnExit;
    public GameEvent onExitSaveGameEvent;

    private bool canClickBack = false;
    private Button prevButton;

    GamepadMouse controls;

    private void OnEnable()
	{
        canClickBack = true;

        btn_Back.button.onClick.AddListener(OnClickBack);

        StartCoroutine(WaitAndThenSelectDefaultButton());

        if (controls == null)
        {
            controls = new GamepadMouse();
        }
        controls.UI.Cancel.performed += OnCancel;
        controls.UI.Enable();
    }

    private IEnumerator WaitAndThenSelectDefaultButton()
    {
        // Waiting until the end of the frame lets Start fill the list first; the scroll view is
        // then set to its top.
        yield return new WaitForEndOfFrame();
        container.GetComponentInParent<ScrollRect>().verticalScrollbar.value = 1;
    }

    private void OnDisable()
    {
        controls.UI.Cancel.performed -= OnCancel;
        controls.UI.Disable();

        DisableBackButton();
    }

    private void DisableBackButton()
	{
        canClickBack = false;
        btn_Back.button.onClick.RemoveListener(OnClickBack);
    }

    void Start()
    {
        foreach (Transform t in container)
        {
            Destroy(t.gameObject);
        }

        List<PlayerData> saves = PlayerData.GetAllUserSaves();
        saves = saves.OrderByDescending(s => s.timeStamp).ToList();

        Dictionary<long, Transform> saveGameIdContainers = new Dictionary<long, Transform>();

        prevButton = null;
        // Saves are walked from oldest to newest, and a save whose formatted time equals the next
        // newer one's is skipped. Each group is titled by creation order and moved to the top when
        // it receives a save, and each save is inserted at index 1, so the newest games and saves
        // end up first. For example, with A (game 5, 10:00), B (game 7, 11:00) and C (game 5,
        // 12:00), "Game 1" holds C above A and sits above "Game 2" holding B.
        for (int i = saves.Count - 1; i >= 0; i--)
        {
            if (i == 0 || saves[i].timeStamp.ToString("H:mm:ss - MMMM dd, yyyy") != saves[i-1].timeStamp.ToString("H:mm:ss - MMMM dd, yyyy"))
            {
                Transform saveGameIdContainer;
                if (saveGameIdContainers.ContainsKey(saves[i].gameID))
                {
                    saveGameIdContainer = saveGameIdContainers[saves[i].gameID];
                }
                else
                {
                    saveGameIdContainer = Instantiate(saveGameContainerPrefab, container).transform;
                    saveGameIdContainers.Add(saves[i].gameID, saveGameIdContainer);
                    saveGameIdContainer.GetComponent<SaveGameContainer>().SetTitle(LocalizationService.GetPhraseTranslation("game_number").Replace("<GameNumber>", saveGameIdContainers.Count.ToString()));
                }

                saveGameIdContainer.SetAsFirstSibling();

                GameObject saveGame = Instantiate(saveGamePrefab, saveGameIdContainer);
                saveGame.transform.SetSiblingIndex(1); // so the title goes above
                SaveGameSelect saveGameSelect = saveGame.GetComponent<SaveGameSelect>();
                saveGameSelect.UpdateDisplay(introScreen, saves[i]);

                prevButton = saveGameSelect.btn;
            }
        }
    }

    private void OnCancel(InputAction.CallbackContext obj)
    {
        // Cancel acts only when nothing is selected or the selection lies within this object, and
        // never while settings are open.
        if (EventSystem.current.currentSelectedGameObject == null || EventSystem.current.currentSelectedGameObject.transform.IsChildOf(transform))
        {
            if (!GlobalReferences.settingsAreEnabled)
            {
                Debug.Log("OnCancel");
                OnClickBack();
            }
        }
    }

    private void OnClickBack()
    {
        Debug.Log("OnClickBack");
        // The flag stops repeated back presses from restarting the exit while it is animating.
        if (!canClickBack)
		{
            return;
		}

        DisableBackButton();

        AnimateOut();
        onExitSaveGameEvent.Raise();
    }

	private void AnimateOut()
	{
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.introWhoosh);

        animsDone = 0;
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].AnimateOut(AnimDone);
        }
    }

    /// <summary>
    /// Counts finished out-animations; the object deactivates when the count equals the number of
    /// animations.
    /// </summary>
    private int animsDone = 0;
    private void AnimDone()
    {
        animsDone++;

        if (animsDone == anims.Length)
		{
            OnAnimatedOut();
        }
    }

    void OnAnimatedOut()
	{
        gameObject.SetActive(false);
    }
}

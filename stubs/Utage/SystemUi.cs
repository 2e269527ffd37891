// Stand-in for Utage's system UI: dialogs, tips and the waiting indicator are logged; a dialog's button is pressed with TapDialogButton.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Utage
{
    public enum SystemText { Yes, Quit, LoadErrorTips, NoNetWorkForLogin, NoLoginGameState, BuySuccess, BuyFail, NetWorkNoWork, NoEnablePay, PayClose, GetProduceFail, NoProduce, RestoreSuccess, RestoreFail, NoProduceForRestore }

    public static class LanguageSystemText
    {
        /// <summary>
        /// The key's name: no localisation table is rebuilt.
        /// </summary>
        public static string LocalizeText(SystemText key)
        {
            return key.ToString();
        }
    }

    public class ButtonEventInfo
    {
        public string text;
        public UnityAction callBack;

        public ButtonEventInfo(string text, UnityAction callBack)
        {
            this.text = text;
            this.callBack = callBack;
        }
    }

    public class SystemUi : MonoBehaviour
    {
        public GameObject Loading;
        public UnityAction OnExit;
        public string DialogText;
        UnityAction dialogAction;
        public HashSet<object> Indicators = new HashSet<object>();

        public static SystemUi GetInstance()
        {
            return FindObjectOfType<SystemUi>();
        }

        /// <summary>
        /// What the back key does.
        /// </summary>
        public void OnKeyBack()
        {
            OnExit?.Invoke();
        }

        public void OnOpenDialogExitGame()
        {
            OpenDialog1Button(LanguageSystemText.LocalizeText(SystemText.Quit), new ButtonEventInfo(LanguageSystemText.LocalizeText(SystemText.Yes), Application.Quit));
        }

        public void OpenDialog1Button(string text, ButtonEventInfo button)
        {
            Debug.Log("[Dialog] " + text + " [" + button.text + "]");
            DialogText = text;
            dialogAction = button.callBack;
        }

        public void OpenDialog1Button(string text, string buttonText, UnityAction callBack)
        {
            OpenDialog1Button(text, new ButtonEventInfo(buttonText, callBack));
        }

        /// <summary>
        /// Presses the open dialog's button, which closes it.
        /// </summary>
        public void TapDialogButton()
        {
            UnityAction action = dialogAction;
            DialogText = null;
            dialogAction = null;
            action?.Invoke();
        }

        public void ShowTips(string text, float seconds)
        {
            Debug.Log("[Tips] " + text);
        }

        public void StartIndicator(object obj)
        {
            Indicators.Add(obj);
            Debug.Log("[Indicator] on");
        }

        public void StopIndicator(object obj)
        {
            Indicators.Remove(obj);
            Debug.Log("[Indicator] off");
        }
    }
}

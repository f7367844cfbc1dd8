/*
 * Reusable confirm dialog: OpenConfirm fills the labels, stores the callback and shows Panel;
 * ClickButton forwards the button's result to that stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPanel : MonoBehaviour 
{
    [Header("GO")]
    public GameObject Panel;
    public Text LblBody;
    public Text LblOK;
    public Text LblCancel;

    System.Action<bool> OnClickEvent;
 
    public void OpenConfirm(string body ,string ok, string cancel, System.Action<bool> OnClick)
    {
        LblBody.text = body;
        LblOK.text = ok;
        LblCancel.text = cancel;
        OnClickEvent = OnClick;
        Panel.SetActive(true);
    }

    public void ClickButton(bool result)
    {
        if(OnClickEvent != null)
        {
            OnClickEvent(result);
        }
    }
}

/*
 * A reusable popup with a title, content text and Yes/No, OK or close buttons. Callers show it,
 * set its text and choose a button set; close hands it to GameHelper.DismissDialog.
 */
using UnityEngine;

public class UIDialog : MonoBehaviour
{

    public UILabel labelTitle = null;

    public UILabel labelContent = null;

    public UIButton btnYes = null;

    public UIButton btnNo = null;

    public UIButton btnOk = null;

    public UIButton bntClose = null;

    /// <summary>
    /// Plays the dialog sound, then activates the whole hierarchy.
    /// </summary>
    public void show()
    {
        Instance<AudioController>.instance.play(AudioType.Sound_dialog);
        gameObject.SetActiveRecursively(true);
    }

    public void close()
    {
        GameHelper.DismissDialog(this);
    }

    public void setContent(string content)
    {
        labelContent.text = content;
    }

    public void setTitle(string title)
    {
        labelTitle.text = title;
    }

    /// <summary>
    /// showOk and showYesNo switch between the two main button sets and leave the close button as
    /// it is.
    /// </summary>
    public void showOk()
    {
        btnOk.gameObject.SetActiveRecursively(true);
        btnNo.gameObject.SetActiveRecursively(false);
        btnYes.gameObject.SetActiveRecursively(false);
    }

    public void showYesNo()
    {
        btnOk.gameObject.SetActiveRecursively(false);
        btnNo.gameObject.SetActiveRecursively(true);
        btnYes.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Hides every answer button and shows only the close button.
    /// </summary>
    public void showCloseOnly()
    {
        btnOk.gameObject.SetActiveRecursively(false);
        btnNo.gameObject.SetActiveRecursively(false);
        btnYes.gameObject.SetActiveRecursively(false);
        bntClose.gameObject.SetActiveRecursively(true);
    }
    public void hideBtnClose()
    {
        bntClose.gameObject.SetActiveRecursively(false);
    }

}

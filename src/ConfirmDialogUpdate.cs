/*
 * Drives one confirm dialog, shown with one or two buttons, and a separate "connecting" animation
 * overlay. Awake registers the component as a static instance, OnDestroy clears it, and the static
 * helpers go through it. The show methods fill the labels, set the button layout and store the
 * callbacks. OnConfirm and OnCancel close the dialog and then run the stored callback.
 */
using System;
using UnityEngine;

public class ConfirmDialogUpdate : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake. ShowNetworkError and LoadPanelAnimation use it without a null
    /// check, so they need a live instance.
    /// </summary>
    static ConfirmDialogUpdate _instance;
    public static ConfirmDialogUpdate Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    void OnDestroy()
    {
        _instance = null;
    }


    [SerializeField]
    GameObject go_root;
    [SerializeField]
    UILabel lbl_title;
    [SerializeField]
    UILabel lbl_content;
    [SerializeField]
    UILabel lbl_confirmButton;
    [SerializeField]
    UILabel lbl_cancelButton;
    [SerializeField]
    UISprite btn_confirm;
    [SerializeField]
    UISprite btn_cancel;
    /// <summary>
    /// Replaced by every show method. ShowConfirm sets the cancel callback to null.
    /// </summary>
    public Action confirmButtonAction;
    public Action cancelButtonAction;

    public void ShowNetworkTip(Action action)
    {
        // Retry closes the dialog before the callback runs, so the callback can open a new dialog.
        this.ShowConfirm("提示", "您当前的网络状况不太给力\n建议确认网络通畅后重试", "重试", () =>
        {
            this.CloseDialog();
            action();
        });
    }

    #region connectingAnimation
    [SerializeField]
    Transform ConnectAnimaton;
    [SerializeField]
    UILabel lbl_connectionString;
    public GameObject LoadAnimation;

    /// <summary>
    /// The getter reports whether the animation object is active. Setting it to true shows the
    /// animation with page-loading text.
    /// </summary>
    public static bool LoadPanelAnimation
    {
        get
        {
            return ConfirmDialogUpdate.Instance.ConnectAnimaton.gameObject.activeSelf;
        }
        set
        {
            if (value)
            {
                Instance.ShowAnimation("加载页面中...");
            }
            else
            {
                Instance.HideAnimation();
            }
        }
    }

    /// <summary>
    /// Sets the text before activating the overlay, so the new text is shown from the first frame.
    /// </summary>
    public void ShowAnimation(string text)
    {
        lbl_connectionString.text = text;
        ConnectAnimaton.gameObject.SetActive(true);
    }

    public void ShowConnectAnimation()
    {
        ShowAnimation("连接中...");
    }

    public void HideAnimation()
    {
        ConnectAnimaton.gameObject.SetActive(false);
    }
    #endregion
    public void CloseDialog()
    {
        go_root.gameObject.SetActive(false);
    }

    public void ShowDialog()
    {
        go_root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Single-button layout: hides cancel and centres confirm at x = 0. Both layouts use y = -82.
    /// confirmText defaults to empty, so the button has no label unless one is passed.
    /// </summary>
    public void ShowConfirm(string title = "提示", string content = "", string confirmText = "", Action confirmAction = null)
    {
        lbl_title.text = title;
        lbl_content.text = content;
        btn_cancel.gameObject.SetActive(false);
        btn_confirm.cachedTransform.localPosition = new Vector3(0, -82f, 0);
        lbl_confirmButton.text = confirmText;
        confirmButtonAction = confirmAction;
        cancelButtonAction = null;
        ShowDialog();
    }

    public void ShowConfirmAndCancel(string title = "提示", string content = "", string confirmText = "确定", Action confirmAction = null, string cancelText = "取消", Action cancelAction = null)
    {
        lbl_title.text = title;
        lbl_content.text = content;
        btn_cancel.gameObject.SetActive(true);
        // Moves confirm left to x = -108 to make room for the cancel button.
        btn_confirm.cachedTransform.localPosition = new Vector3(-108f, -82f, 0);
        lbl_confirmButton.text = confirmText;
        confirmButtonAction = confirmAction;
        lbl_cancelButton.text = cancelText;
        cancelButtonAction = cancelAction;
        ShowDialog();
    }



    public static void ShowNetworkError(Action action)
    {
        Instance.ShowNetworkTip(action);
    }

    /// <summary>
    /// Does nothing when there is no instance or no animation object.
    /// </summary>
    public static void HideConnectingAnimation()
    {
        if (Instance != null && Instance.ConnectAnimaton != null)
        {
            Instance.HideAnimation();
        }
    }
    public static void ShowConnectingAnimation()
    {
        if (Instance != null && Instance.ConnectAnimaton != null)
        {
            Instance.ShowConnectAnimation();
        }
    }
    /// <summary>
    /// The dialog closes before the action, so an action that opens a new dialog here leaves it
    /// shown.
    /// </summary>
    public void OnConfirm()
    {
        CloseDialog();
        if (confirmButtonAction != null)
        {
            confirmButtonAction();
        }
    }

    /// <summary>
    /// After ShowConfirm the cancel callback is null, so this only closes the dialog.
    /// </summary>
    public void OnCancel()
    {
        CloseDialog();
        if (cancelButtonAction != null)
        {
            cancelButtonAction();
        }
    }

}

using UnityEngine;

/// <summary>
/// Switches the UI panels. Other scripts reach it through the static delegates, so they need no
/// reference. Panel indexes: 0 main, 1 station opened, 2 challenge, 3 car showroom, 4 new car,
/// 5 card book, 6 eggs.
/// </summary>
public class UIPanelControl : MonoBehaviour
{
    public delegate void Panel(int i);
    public static Panel changePanel;
    public static Panel changePanelOver;
    public static Panel closePanel;
    public GameObject[] panels;

    void Awake()
    {
        // Cleared before subscribing so only this instance answers.
        changePanel = null;
        changePanel += new Panel(ChangePanel);
        changePanelOver = null;
        changePanelOver += new Panel(ChangePanelOver);
        closePanel = null;
        closePanel += new Panel(ClosePanel);
    }

    /// <summary>
    /// Shows panel i alone.
    /// </summary>
    public void ChangePanel(int i)
    {
        for (int j = 0; j < panels.Length; j++)
        {
            if (j != i)
            {
                panels[j].SetActive(false);
            }
        }
        // Activated last, so its OnEnable runs after the others' OnDisable.
        panels[i].SetActive(true);
    }

    /// <summary>
    /// Shows panel i over whatever is open.
    /// </summary>
    public void ChangePanelOver(int i)
    {
        panels[i].SetActive(true);
    }

    /// <summary>
    /// Hides panel i only.
    /// </summary>
    public void ClosePanel(int i)
    {
        panels[i].SetActive(false);
    }
}

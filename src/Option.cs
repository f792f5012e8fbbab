/*
 * Base for one row of a settings menu that holds an integer index into stringList, with
 * optionListLength as the last valid index. Subclasses set index and build stringList before
 * calling base.Start, which finds the arrow and Prev/Next objects and draws the current label.
 * Previous and Next move the index by one within 0..optionListLength, call the subclass Save only
 * when the index changed, redraw the row, and then reselect parentGameobject at the end of the
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class Option : MonoBehaviour
{

    /// <summary>
    /// Root of the row. Its "Selected/Label" and "DeSelected/Label" children show the text, and it
    /// takes the selection again after each change.
    /// </summary>
    public GameObject parentGameobject;

    [HideInInspector]
    public int index;
    [HideInInspector]
    public int optionListLength;
    [HideInInspector]
    public List<string> stringList;

    private GameObject lArrow_Selected;
    private GameObject rArrow_Selected;
    private GameObject lArrow_DeSelected;
    private GameObject rArrow_DeSelected;
    private GameObject PreviousOptionObject;
    private GameObject NextOptionObject;

    public abstract void Save();

    public virtual void Start()
    {
        StartInit();
    }

    public void StartInit()
    {
        // The arrow objects are looked up under the parent and the Prev/Next objects under this
        // transform. All six must exist, or reading .gameObject from a null Find result throws.
        lArrow_Selected = transform.parent.Find("Selected/LArrow").gameObject;
        rArrow_Selected = transform.parent.Find("Selected/RArrow").gameObject;
        lArrow_DeSelected = transform.parent.Find("DeSelected/LArrow").gameObject;
        rArrow_DeSelected = transform.parent.Find("DeSelected/RArrow").gameObject;
        PreviousOptionObject = transform.Find("Prev").gameObject;
        NextOptionObject = transform.Find("Next").gameObject;

        // Draws right away, so subclasses must have index, stringList and optionListLength ready
        // before calling base.Start.
        UpdateOptionTextAndArrows();
    }

    public IEnumerator WaitToSetSelectedGameObject()
    {
        // The selection is set only after the current frame has ended, not while the click or key
        // press is still being handled.
        yield return new WaitForEndOfFrame();  
        EventSystem.current.SetSelectedGameObject(parentGameobject, null);
    }

    public virtual void Previous()
    {
       // At index 0 nothing is saved and the row is only redrawn.
       if (this.index > 0)
        {
            this.index--;
            Save();
            UpdateOptionTextAndArrows();
        }
        else if (this.index == 0)
        {
            UpdateOptionTextAndArrows();
        }
        // The selection returns to the row whether or not the index moved.
        StartCoroutine(WaitToSetSelectedGameObject());
    }

    public virtual void Next()
    {
        // At the last entry nothing is saved; the row is only redrawn.
        if (this.index < optionListLength)
        {
            this.index++;
            Save();
            UpdateOptionTextAndArrows();
        }
        else if (this.index == optionListLength)
        {
            UpdateOptionTextAndArrows();
        }
        StartCoroutine(WaitToSetSelectedGameObject());
    }

    public virtual void UpdateOptionTextAndArrows()
    {
        // Update Label
        parentGameobject.transform.Find("Selected/Label").GetComponent<Text>().text = Localization.getString(stringList[index]);
        parentGameobject.transform.Find("DeSelected/Label").GetComponent<Text>().text = Localization.getString(stringList[index]);

        UpdateArrows();
    }

    public void UpdateArrows()
    {
        
        // There are four cases. At the first of several entries the left side is hidden; with a
        // single entry both sides are hidden; at the last entry the right side is hidden; any
        // middle entry shows both. For example, with optionListLength 1 and index 1 the third
        // branch runs.
        if (index == 0 && index != optionListLength)
        {
            lArrow_Selected.SetActive(false);
            lArrow_DeSelected.SetActive(false);
            rArrow_Selected.SetActive(true);
            rArrow_DeSelected.SetActive(true);
            PreviousOptionObject.SetActive(false);
            NextOptionObject.SetActive(true);
        }
        else if (index == 0 && index == optionListLength)
        {
            lArrow_Selected.SetActive(false);
            lArrow_DeSelected.SetActive(false);
            rArrow_Selected.SetActive(false);
            rArrow_DeSelected.SetActive(false);
            PreviousOptionObject.SetActive(false);
            NextOptionObject.SetActive(false);
        }
        else if (index == optionListLength)
        {
            lArrow_Selected.SetActive(true);
            lArrow_DeSelected.SetActive(true);
            rArrow_Selected.SetActive(false);
            rArrow_DeSelected.SetActive(false);
            PreviousOptionObject.SetActive(true);
            NextOptionObject.SetActive(false);
        }
        else
        {
            lArrow_Selected.SetActive(true);
            lArrow_DeSelected.SetActive(true);
            rArrow_Selected.SetActive(true);
            rArrow_DeSelected.SetActive(true);
            PreviousOptionObject.SetActive(true);
            NextOptionObject.SetActive(true);
        }
    }
}

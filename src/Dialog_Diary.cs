/*
 * Stores a diary as one PlayerPrefs string and shows it one page at a time in a scroll view.
 * OnEnable loads the text (or a starter entry), splits it into pages and opens the newest page
 * scrolled to the bottom, and turnPage then steps through those pages. addEntry appends and saves
 * an entry and highlights the icon until the next OnEnable resets the colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using DG.Tweening;

public class Dialog_Diary : MonoBehaviour
{
    public Helper2 helper;
    public Text text_diaryContent;
    public ScrollRect scrollRect;
    public Image diaryObject;
    public GameObject button_previous;
    public GameObject button_next;
    public Text text_page;
    private int page_max;
    private int page_current;
    private string content = string.Empty;
    /// <summary>
    /// Page texts built by splitContent, indexed 0..page_max, with the last page holding the newest
    /// entries.
    /// </summary>
    private List<string> contentSplitBig = new List<string>();

    void Start()
    {
      setColor(false);
    }

    void OnEnable()
    {
		print("#diary# Open Diary");
		// Storage is read only while the cached text is empty; after that addEntry keeps content
		// current, so reopening reuses it.
		if(content == string.Empty)
		{
		  content = PlayerPrefs.GetString ("diaryContent", string.Empty);
		}

		if(content == string.Empty)
		{
		  content = "I am young and enthusiastic. Well not the youngest anymore and actually I prefer spending my sundays in a horizontal position on my couch. But anyway, I'll take my life into my own hands now. From today onwards I'll write about everything in my private life.";
		}

        splitContent();
        page_max = contentSplitBig.Count-1;
        page_current = contentSplitBig.Count-1;
        setButtons();
        text_diaryContent.text = contentSplitBig[page_current];
       StartCoroutine(scroll("down"));
        setColor(false);
    }

    IEnumerator scroll(string kind)
    {
            // Waits for the frame end and forces a canvas rebuild so the new text's height is laid
            // out before the position is set; 0 is the bottom, 1 the top.
            yield return new WaitForEndOfFrame();
            Canvas.ForceUpdateCanvases();

        if(kind == "down")
        {
            scrollRect.verticalNormalizedPosition = 0;
        }

         if(kind == "up")
        {
            scrollRect.verticalNormalizedPosition = 1;
        }
            Canvas.ForceUpdateCanvases();    
    }

    private void splitContent()
    {
        string[] contentSplitSmall = content.Replace("\n\n", "+").Split('+');
        contentSplitBig = new List<string>();
        print("#diary# contentSplitSmall.Length = "+contentSplitSmall.Length);

        string page = string.Empty;
        int entries = 0;
        // An entry is appended first and counted after, so the eleventh entry closes a page and a
        // full page holds 11 entries. With 25 entries: pages of 11 and 11, and the 3 left over
        // join the second page, which ends with 14.
        foreach(string entry in contentSplitSmall)
        {
            page = page + entry + "\n\n";
            if(entries < 10)
            {
                entries++;
            }
            else
            {
                contentSplitBig.Add(page);
                page = string.Empty;
                entries = 0;
            }
        }

        // Leftovers merge into the last full page instead of forming a short page; with fewer than
        // 11 entries everything is one page.
        if(contentSplitBig.Count > 0)
        {
            contentSplitBig[contentSplitBig.Count-1] += page;
        }
        else
        {
            contentSplitBig.Add(page);
        }

        print("#diary# contentSplitBig.Count = "+contentSplitBig.Count);
    }

    private void setButtons()
    {
        button_previous.SetActive(true);
        button_next.SetActive(true);
        print("#diary# page_current = "+page_current);
        print("#diary# page_max = "+page_max);

        if(page_current == page_max)
        {
            button_next.SetActive(false);
        }
        
        if(page_current == 0)
        {
            button_previous.SetActive(false);
        }  

        text_page.text = "Page "+(page_current+1)+"/"+(page_max+1);
    }

    public void turnPage(string kind)
    {
        // There is no bounds check: staying within 0..page_max depends on setButtons hiding next
        // on the last page and previous on the first.
        if(kind == "next")
        {
            page_current++;
        }
        
        if(kind == "previous")
        {
            page_current--;
        } 

        text_diaryContent.text = contentSplitBig[page_current];
        setButtons();

        if(kind == "next")
        {
            StartCoroutine(scroll("up"));
        }
        if(kind == "previous")
        {
            StartCoroutine(scroll("down"));
        }
    }

    public void addEntry(string newContent)
    {
		if(content == string.Empty)
		{
		  content = PlayerPrefs.GetString ("diaryContent", string.Empty);
		}

		if(content == string.Empty)
		{
		  content = "I am young and enthusiastic. Well not the youngest anymore and actually I prefer spending my sundays in a horizontal position on my couch. But anyway, I'll take my life into my own hands now. From today onwards I'll write about everything in my private life.";
		}

        if(newContent == "Dummy Story")
        {
            return;
        }
		
		  // Pages are not rebuilt here; the new entry shows after the next OnEnable splits content
		  // again.
		  content = content + "\n\n" + helper.menuRevamp.replacePlaceholder(newContent);
		
		   PlayerPrefs.SetString("diaryContent", content);
           setColor(true);
           // Scales the icon to 1.2 over 0.2 s and back (two yoyo loops), then pins the scale at
           // 1.
           diaryObject.transform.DOScale(new Vector3(1.2f,1.2f), 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(()=> diaryObject.transform.localScale = new Vector3(1f,1f,1f)); 
    }

    public void setColor(bool active)
    {
        if(active)
        {
            diaryObject.color = new Color32(200,120,25,255);
        }
        else
        {
            diaryObject.color = new Color32(220,160,100,255);
        }        
    }    
}

/*
 * Renders dialogue text into NGUI labels, either scrolled one character at a time or set all at
 * once. TextRebuild first wraps each tag's target substring in markup: a [w...] wait tag ending in
 * [/w], or another tag closed with [-]. A tag code without "[" is stored in text_gimmic instead.
 * TextScrollShow splits the rebuilt text on newlines and runs TextScroll once per line. TextScroll
 * appends visible characters with a per-character delay and consumes wait tags to change that
 * delay.
 */
using UnityEngine;
using System.Collections;

//Text plugin
public class UI_Text : MonoBehaviour 
{
    public UILabel text_labels;
    public string text_gimmic { get; set; }  
    private float default_wait;
    private IEnumerator coroutine;
    public GameObject textbase;

    /// <summary>
    /// Shared stop flag, checked by TextScroll before each character. Setting it true from outside
    /// ends the current line at once, and each later line then adds only its newline.
    /// </summary>
    public bool text_completed = true;

    //memo: -use only TextBox
    public IEnumerator TextScrollShow(UILabel label, TextEvent text_event, int text_num)
    {
        System.Collections.Generic.List<string> temp_text = new System.Collections.Generic.List<string>();

        // Cleared before the rebuild, so it holds only a gimmick code from this parameter's tags.
        text_gimmic = string.Empty;

        //deal with tags
        string rebuild_text = TextRebuild(text_event.parameters[text_num]);

        //separate by the line feed code
        temp_text = TextLineSplit(rebuild_text);

        label.text = string.Empty;

        text_completed = false;

        for (int i = 0; i < temp_text.Count; i++)
        {
            coroutine = TextScroll(label, temp_text[i]);
            yield return StartCoroutine(coroutine);

            //Do not put line feed at the end of the sentence
            if (i != temp_text.Count - 1)
            {
                label.text += "\n";
            }
        }

        text_completed = true;
    }

    //only TextBox
    public void TextSkipShow(UILabel label, TextEvent text_event, int text_num)
    {
        System.Collections.Generic.List<string> temp_text = new System.Collections.Generic.List<string>();
        text_gimmic = string.Empty;

        //deal with tags
        string rebuild_text = TextRebuild(text_event.parameters[text_num], true);

        label.text = string.Empty;

        text_completed = false;

        // With skip set, wait tags were left out of the rebuilt text, so no [w...] markup reaches
        // the label; other tag markup stays in for the label.
        label.text = rebuild_text;
        text_completed = true;
    }

    /// <summary>
    /// Example: text "Hello world" with tag code "[w0.5]" and target "world" becomes "Hello
    /// [w0.5]world[/w]". A target "a/b" wraps a only inside b: the target "key/the key" turns every
    /// "the key" into "the [w0.5]key[/w]".
    /// </summary>
    string TextRebuild(TextParameter param, bool skip = false)
    {
        string  text    = param.text;
        string  targets = string.Empty;
        string  copies  = string.Empty;

        System.Collections.Generic.List<string> beds   = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> covers = new System.Collections.Generic.List<string>();

        for (int i = 0; i < param.tags.Count;i++)
        {
            //Set the target string
            if(param.tags[i].target.Contains("/"))
            {
                var sep = param.tags[i].target.IndexOf("/");
                targets = param.tags[i].target.Substring(0, sep);
                copies  = param.tags[i].target.Substring(sep + 1);
            }
            else
            {
                targets = param.tags[i].target;
                copies  = param.tags[i].target;
            }


            //[w2.0] == wait tag
            if (!param.tags[i].tag_code.Contains("[")) //gimic
            {
                // A tag code with no "[" is not markup. It adds no replacement, and when several
                // occur, the last one wins.
                text_gimmic = param.tags[i].tag_code;
                continue;
            }

            if (param.tags[i].tag_code.Contains("[w")) //wait
            {
                if (skip)
                {
                    continue;
                }

                var wait_target = targets.Insert(0, param.tags[i].tag_code);
                wait_target = wait_target.Insert(wait_target.Length, "[/w]");

                beds.Add(copies);
                covers.Add(copies.Replace(targets, wait_target));
            }
            else 
            {
                var new_end = targets.Insert(0, param.tags[i].tag_code);
                 new_end = new_end.Insert(new_end.Length, "[-]");
                beds.Add(copies);
                covers.Add(copies.Replace(targets, new_end));
            }
        }

        // Replacements run in tag order on the text as it grows, so an earlier tag's inserted
        // markup is part of what later beds are matched against.
        for(int i = 0 ; i < covers.Count;i++)
        {
            if(covers.Count != 0)
            {
                text = text.Replace(beds[i], covers[i]);
            }
        }

        return text;
    }

    System.Collections.Generic.List<string> TextLineSplit(string sprit_text)
    {
        System.Collections.Generic.List<string> split_text = new System.Collections.Generic.List<string>();

        // A string with no newline gives one item. A trailing newline gives a final empty item:
        // "a\nb\n" yields "a", "b" and "".
        while (sprit_text.IndexOf("\n") != -1)
        {
            var index = sprit_text.IndexOf("\n");
            split_text.Add(sprit_text.Substring(0, index));
            sprit_text = sprit_text.Remove(0, index + 1);
        }
        split_text.Add(sprit_text.Substring(0, sprit_text.Length));

        return split_text;
    }
        
    IEnumerator TextScroll(UILabel label, string scroll_text)
    {
        //add text one by one
        float wait_time = default_wait;
        // wait_time is local and starts at default_wait on each call, so a wait tag in one line
        // does not carry into the next line.
        for (int i = 0; i < scroll_text.Length; i++)
        {
            if (!text_completed)
            {
                //ignore tag
                if (scroll_text[i] == '[' && scroll_text.IndexOf(']', i) != -1) //tagの始まり
                {
                    // A '[' with a closing ']' later in the same line is read as one tag. A '['
                    // without one is shown as a character.
                    string temp_tag = scroll_text.Remove(0, i);
                    string chara_tag = temp_tag.Substring(0, temp_tag.IndexOf("]") + 1);
                    // Moves the index past the whole tag so its characters are neither printed nor
                    // delayed; the loop increment supplies the final step.
                    i += chara_tag.Length - 1;

                    //change wait time
                    if (chara_tag.Contains("[w"))
                    {
                        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.]");
                        // Strips everything except digits and dots, so "[w2.0]" parses to 2.0. If
                        // parsing fails, TryParse sets wait_time to 0.
                        float.TryParse(re.Replace(chara_tag, string.Empty), out wait_time);
                    }
                    //initial wait time
                    else if (chara_tag.Contains("[/w"))
                    {
                        wait_time = default_wait;
                    }
                    else
                    {
                        // Other tags, such as [-] closers or opening markup, are appended whole
                        // with no delay so the label receives them intact.
                        label.text += chara_tag;
                    }
                }
                else
                {
                    label.text += scroll_text[i];
                    yield return new WaitForSeconds(wait_time);
                }
            }
            else
            {
                break;
            }
        }
    }
}

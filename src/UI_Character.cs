/*
 * Controls character portraits from an Inspector-configured list whose entries each hold optional
 * left, right and center sprites, a name and a SelectCharacter tag. CharacterShow enables the
 * requested side's sprite on an entry with the given tag and then calls CharacterSpot.
 * CharacterSpot dims every sprite to half alpha and restores full alpha on the first entry with
 * that tag. CharacterHide disables sprites by side across all entries and never touches alpha, so
 * the dimming stays until the next CharacterSpot. CharacterName looks up a name by tag.
 */
using UnityEngine;

public class UI_Character : MonoBehaviour
{
    [System.Serializable]
    public struct Character
    {
        public UI2DSprite left;
        public UI2DSprite right;
        public UI2DSprite center;
        public string name;
        public SelectCharacter tag;
    }

    /// <summary>
    /// Searched in list order by tag: CharacterSpot and CharacterName use the first matching entry,
    /// while CharacterShow keeps scanning after a Center match or after a match whose requested
    /// sprite is null.
    /// </summary>
    public System.Collections.Generic.List<Character> setting;

    //Show&Hide
    //hide except for situation, show with situation
    public void CharacterShow(SelectCharacter tag_name, string situation)
    {
        // Situation strings: "TextOnly" returns with no change, and "Left", "Right" or "Center"
        // enable that sprite on a matching entry. Any other string, or a null sprite, changes
        // nothing. Other sprites are never hidden here; callers use CharacterHide for that.
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].tag == tag_name)
            {
                if (situation == "TextOnly")
                {
                    // TextOnly skips both showing and spotlighting, so current sprites and alphas
                    // stay as they were.
                    return;
                }
                else if (situation == "Left")
                {
                    if (setting[i].left != null)
                    {
                        setting[i].left.enabled = true;
                        CharacterSpot(tag_name);
                        break;
                    }
                }
                else if (situation == "Right")
                {
                    if (setting[i].right != null)
                    {
                        setting[i].right.enabled = true;
                        CharacterSpot(tag_name);
                        break;
                    }
                }
                else if (situation == "Center")
                {
                    if (setting[i].center != null)
                    {
                        setting[i].center.enabled = true;
                        CharacterSpot(tag_name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// tag_name is a side here, not a character tag: "all" disables every sprite, "left", "right"
    /// or "center" disables that side on every entry, and any other value disables nothing.
    /// </summary>
    public void CharacterHide(string tag_name)
    {
        Debug.Log(setting.Count);
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].left != null)
            {
                if (tag_name == "all" || tag_name == "left")
                {
                    setting[i].left.enabled = false;
                }
            }
            if (setting[i].right != null)
            {
                if (tag_name == "all" || tag_name == "right")
                {
                    setting[i].right.enabled = false;
                }
            }
            if (setting[i].center != null)
            {
                if (tag_name == "all" || tag_name == "center")
                {
                    setting[i].center.enabled = false;
                }
            }
        }
    }

    //thin out characters who is not targeted  
    public void CharacterSpot(SelectCharacter tag_name)
    {
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].left != null)
            {
                setting[i].left.color = new Color(1f, 1f, 1f, 0.5f);
            }

            if (setting[i].right != null)
            {
                setting[i].right.color = new Color(1f, 1f, 1f, 0.5f);
            }

            if (setting[i].center != null)
            {
                setting[i].center.color = new Color(1f, 1f, 1f, 0.5f);
            }
        }

        // The second pass restores full opacity only on the first entry whose tag matches; if no
        // entry matches, every sprite stays at 0.5 alpha.
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].tag == tag_name)
            {
                if (setting[i].left != null)
                {
                    setting[i].left.color = new Color(1f, 1f, 1f, 1f);
                }

                if (setting[i].right != null)
                {
                    setting[i].right.color = new Color(1f, 1f, 1f, 1f);
                }

                if (setting[i].center != null)
                {
                    setting[i].center.color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            }
        }
    }

    public string CharacterName(SelectCharacter tag_name)
    {
        for (int i = 0; i < setting.Count; i++)
        {
            if (setting[i].tag == tag_name)
            {
                return setting[i].name;
            }
        }

        // Returned when no entry carries this tag.
        return string.Empty;
    }
}

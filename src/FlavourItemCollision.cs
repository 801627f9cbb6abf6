/*
 * Shows a flavour message when the player walks into a decorative object's trigger, choosing the
 * text by this GameObject's name. Names are checked in order with exact, case-sensitive
 * comparisons. Each match makes one call to the TextManager and returns, so one entry shows at
 * most one message. A name with no branch does nothing, so renaming an object in the scene
 * silently mutes its text.
 */
using UnityEngine;

public class FlavourItemCollision : MonoBehaviour {

    /// <summary>
    /// Duration passed by every branch except the statue's, which passes 8.0 instead; changing this
    /// value changes all the other entries at once.
    /// </summary>
    private float defaultTextDuration = 1.0f;

    /// <summary>
    /// Runs for any collider entering this trigger; the tag check below ignores everything not
    /// tagged Player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            // Each branch looks up TextManager by name again; if no object has that name,
            // GameObject.Find returns null and the GetComponent call throws.
            if (this.gameObject.name == "ladder")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("If not for your stubby legs, you could definitely climb this ladder to freedom.", defaultTextDuration);
                // Returning skips the remaining comparisons; only one name can match, so the
                // returns save work but do not change which message is shown.
                return;
            }

            if (this.gameObject.name == "window")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Outside the window a tantalizing view of the open gate mocks your imprisonment.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "gold")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Heaps of riches, but from watching Terminator you know you can't bring items when traveling through time.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "book_shelf")
            {
                // The escaped quotes are part of the message, so the title appears in quotation
                // marks.
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("\"The Chambermaid Diaries\" Volumes 1-6. If only you had more time.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "bed")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You briefly consider having a nap, but realise you need to get *Back To The Future*", defaultTextDuration);
                return;
            }

            // The statue's longer text gets 8.0 instead of the 1.0 default.
            if (this.gameObject.name == "statue")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You look at the statue.. It looks at you... you look back... this goes on for quite some time.", 8.0f);
                return;
            }

            // Names must match the scene object exactly: a duplicated object named like "grate
            // (1)" matches no branch.
            if (this.gameObject.name == "grate")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You could probably squeeze your way through this grate, but it would be rather undignified.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "back_door")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("On closer inspection this door turns out to be painted on the wall. weird.. who does that???", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "stove")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You could turn on the stove and burn the house down, but you haven't found a way out yet.", defaultTextDuration);
                return;
            }

            // Each trigger costs one string comparison per branch it passes, so names near the
            // end, such as gold_ore, are reached only after every earlier one fails.
            if (this.gameObject.name == "piano")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("If only someone were here to film you play, you could get over 40 million views on YouTube.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "mirror")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Lost in time, and looking fine.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "book_case")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("These books seem to mostly be about javelins.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "note")
            {
                // The text is fixed; nothing in this method depends on player state, unlike Fire
                // and FloorCrack, which check Player flags.
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Dearest Miranda, I've gone to fight the evils that plague this land. Please get out of my house!", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "main_door")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("The main door is locked and boarded shut, you'll need to find another way out.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "sink")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You scrub up, just in case there is any medieval surgery happening in your future.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "sign_right")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("\"Beware! in these woods wanders a terrible evil\". you're not currently in the mood for evil.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "sign_left")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("\"This way to Merlends house\".. Merlend??", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "fish")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Those fish look absolutely delicious, unfortunately you won't be hungry again for a couple of days.", defaultTextDuration);
                return;
            }

            // Entering the trigger again shows the message again; nothing here destroys the object
            // or records that it was seen, unlike GoldLookBack.
            if (this.gameObject.name == "boat")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("This boat reminds you of your cousin, Captian Kitten.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "shroom")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You really really want to eat this mushroom, but this isn't the time for recreational drugs.", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "wood")
            {
                // The long run of spaces is part of the text, so removing it changes what is
                // passed to the TextManager.
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("How much wood would a kitten chuck?                        None.. you're a doctor, not a woodhuck!", defaultTextDuration);
                return;
            }

            // This name mixes case and an underscore; because the comparison is exact, the scene
            // object must carry exactly this spelling.
            if (this.gameObject.name == "Skull_Murray")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Murray!!!", defaultTextDuration);
                return;
            }

            if (this.gameObject.name == "river")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Unlike your cousin, Captain Kitten, you can't stand any body of water larger than your food bowl.", defaultTextDuration);
                return;
            }

            // To add an object, copy a branch with its exact scene name; the order of branches
            // does not affect which message appears.
            if (this.gameObject.name == "gold_ore")
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You briefly consider using this pickaxe to dig an elaborate tunnel system, but you're too busy to craft mines.", defaultTextDuration);
                return;
            }
        }
    }
}

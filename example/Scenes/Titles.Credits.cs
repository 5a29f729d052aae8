/*
 * Builds the credits two ways from the same "CreditsData" asset and the same kinds of templates: a
 * module for the title menu's overlay, and an end-of-game list that an AutoScroller moves by its
 * scrollbar. Each builder makes its own fresh entry, title and divider templates rather than
 * sharing one set.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The credits: the title menu's credits module, and the scrolling credits that the end of the game shows.</summary>
    public static class Titles_Credits
    {
        public static CreditsMenuModule Module()
        {
            GameObject go = Prefab("CreditsModule");
            // Passing true sets the module's showExitButton, unlike the confirmation module in
            // Titles_Menus.AreYouSure, which passes false.
            return Titles_Menus.Module<CreditsMenuModule>(go, true, "creditsContainer", Obj("Credits", go).transform, "prefab_CreditEntry", Entry("CreditEntry"),
                "prefab_CreditTitle", Entry("CreditTitle"), "creditsData", GameData.Get<CreditsData>("CreditsData"), "prefab_Divider", Prefab("CreditDivider"));
        }

        /// <summary>The end of game credits (inactive until shown), scrolled by an AutoScroller over their scrollbar.</summary>
        public static CreditsEndOfGame EndOfGame(GameObject parent)
        {
            GameObject go = Obj("Credits", parent, false);
            GameObject list = Obj("CreditsList", go);
            Scrollbar scrollbar = Add<Scrollbar>("Scrollbar", go);
            return Add<CreditsEndOfGame>(go, "creditsContainer", list.transform, "prefab_CreditEntry", Entry("CreditEntry"), "prefab_CreditTitle", Entry("CreditTitle"),
                "creditsData", GameData.Get<CreditsData>("CreditsData"), "prefab_Divider", Prefab("CreditDivider"),
                "autoScroller", Add<AutoScroller>(go, "scrollbar", scrollbar, "time", 20f));
        }

        /// <summary>
        /// Makes one entry template from a role text, a container for names, an image and a
        /// CreditName template. It is called once as "CreditEntry" and once as "CreditTitle", so
        /// the two templates have the same layout and differ only in their name.
        /// </summary>
        static CreditsEntry Entry(string name)
        {
            GameObject go = Prefab(name);
            GameObject creditName = Prefab("CreditName");
            Add<CreditName>(creditName, "text_Name", Add<TMPro.TextMeshProUGUI>(creditName));
            return Add<CreditsEntry>(go, "text_Role", Text("Text_Role", go), "namesContainer", Obj("Names", go).transform, "prefab_CreditName", creditName.GetComponent<CreditName>(),
                "image", Add<Image>("Image", go));
        }
    }
}

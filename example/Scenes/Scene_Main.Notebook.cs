/*
 * Places three books on the desk through Scene_Main_Visits.PlaceItem: the item notebook, the
 * gemstone book and the curse book. BookVisual builds what every book shares: the cover,
 * BookOpenClose, the four page buttons and a BookPageTurner. It then calls the addBook callback on
 * the Open object, and finally sets the page container, turner and camera on the Book found there.
 * So each callback has to put a Book on that object. The other helpers each build a prefab holding
 * one page or entry component with its text and image children.
 */
using System;
using Animancer;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The books on the desk: the item notebook (contents, item pages, index), the gemstone book and the curse book. Each opens
    /// when clicked on the desk; its page buttons turn the pages, the close buttons shut it.
    /// </summary>
    public static class Scene_Main_Notebook
    {
        public static void Build(FlatSurface desk, Item wrapper)
        {
            // One AllItems is fetched and shared by ItemBook, both contents pages and both index
            // pages.
            AllItems allItems = GameData.Get<AllItems>("AllItems");
            Scene_Main_Visits.PlaceItem(wrapper, desk, "Notebook", BookVisual("NotebookVisual", (open, turner) =>
            {
                // The left index page is built before the Add so its ItemBookIndexPage can be read
                // back. The right one is built inline.
                GameObject index = IndexPage("IndexPage", allItems);
                Add<ItemBook>(open, "bookID", "Notebook", "index", GameData.Get<BookIndex>("ItemBookIndex"), "allItems", allItems,
                    "contentsPageLeftPrefab", ContentsPage("ContentsPageLeft", allItems), "contentsPageRightPrefab", ContentsPage("ContentsPageRight", allItems),
                    "pageLeftPrefab", ItemPage("ItemPageLeft"), "pageRightWithTextPrefab", ItemPage("ItemPageRightWithText"), "pageRightPrefab", SketchPage(),
                    "indexPageLeftPrefab", index.GetComponent<ItemBookIndexPage>(), "indexPageRightPrefab", IndexPage("IndexPageRight", allItems).GetComponent<ItemBookIndexPage>(),
                    "trigger_MoonHeartIndexHint", GameData.Get<NamedTrigger>("Trigger_IndexHint"));
                // The Index button sits on the Open object and turns pages through the turner from
                // BookVisual.
                Add<IndexButton>(Button("Button_Index", open, "Index"), "bookPageTurner", turner);
            }));
            // The gemstone and curse lambdas ignore the turner. GemstoneBook gets every
            // GemstoneData as an array.
            Scene_Main_Visits.PlaceItem(wrapper, desk, "GemstoneBook", BookVisual("GemstoneBookVisual", (open, turner) =>
                Add<GemstoneBook>(open, "bookID", "GemstoneBook", "pageLeftPrefab", GemstonePage("GemstonePageLeft"), "pageRightPrefab", GemstonePage("GemstonePageRight"),
                    "gemstonesData", GameData.All<GemstoneData>().ToArray())));
            Scene_Main_Visits.PlaceItem(wrapper, desk, "CurseBook", BookVisual("CurseBookVisual", (open, turner) =>
                Add<CurseBook>(open, "bookID", "CurseBook", "prefab_PageLeft", CursePage("CursePageLeft"), "prefab_PageRight", CursePage("CursePageRight"),
                    "curseBookData", GameData.Get<CurseBookData>("CurseBookData"))));
        }

        /// <summary>
        /// A book's visual, built in place under its item (its page buttons call the turner): the closed cover, the open state with the page container, the page-turn model and the page buttons
        /// (turn left and right, or close at either end). addBook adds the Book with its pages.
        /// </summary>
        static GameObject BookVisual(string name, Action<GameObject, BookPageTurner> addBook)
        {
            GameObject go = Obj(name);
            GameObject closed = Obj("Closed", go);
            Add<Image>(closed);
            GameObject open = Obj("Open", go);
            GameObject pages = Obj("Pages", open);
            GameObject turn = Obj("PageTurn", open);
            // The CanvasGroup sits on the book's own object. The open and close clips are both
            // made with 0.5.
            BookOpenClose openClose = Add<BookOpenClose>(go, "canvasGroup", Add<CanvasGroup>(go), "openCloseAnim", Add<AnimancerComponent>("OpenCloseAnim", go),
                "clip_Open", Scene_Main_Visits.Clip("bookOpen", 0.5f), "clip_Close", Scene_Main_Visits.Clip("bookClose", 0.5f), "openState", open, "closedState", closed);
            // The closed cover is the default object.
            Add<OpenableItemVisualsUpdater>(go, "defaultObject", closed, "openCloseAnimator", openClose);
            // These four buttons sit on the Open object, with arrows for turning and x for
            // closing.
            GameObject left = Button("Button_PageLeft", open, "<"), right = Button("Button_PageRight", open, ">");
            GameObject leftClose = Button("Button_PageLeftClose", open, "x"), rightClose = Button("Button_PageRightClose", open, "x");
            // The page-turn clip is made with 1. The page models are children of PageTurn: Page1
            // and Page4 use MeshRenderer, and Page2 uses SkinnedMeshRenderer.
            BookPageTurner turner = Add<BookPageTurner>(open, "bookOpenClose", openClose, "pages", pages, "pageButton_Left", left, "pageButton_Left_Close", leftClose,
                "pageButton_Right", right, "pageButton_Right_Close", rightClose, "pageTurnAnim", Add<AnimancerComponent>(turn), "clip_pageTurn", Scene_Main_Visits.Clip("pageTurn", 1f),
                "page1", Scene_Main_Visits.Model<MeshRenderer>("Page1", turn), "page2", Scene_Main_Visits.Model<SkinnedMeshRenderer>("Page2", turn), "page4", Scene_Main_Visits.Model<MeshRenderer>("Page4", turn));
            // The arrow buttons call the turner directly. The close buttons instead get a
            // CloseBookButton tied to BookOpenClose.
            left.GetComponent<Button>().onClick.AddListener(turner.TurnLeft);
            right.GetComponent<Button>().onClick.AddListener(turner.TurnRight);
            Add<CloseBookButton>(leftClose, "bookOpenClose", openClose);
            Add<CloseBookButton>(rightClose, "bookOpenClose", openClose);
            // This must run before the Set below, because the callback adds the Book that Set
            // looks up on open.
            addBook(open, turner);
            // pageCamera is a new Camera child of the Open object.
            Set(open.GetComponent<Book>(), "pageContainer", pages.transform, "pageTurner", turner, "pageCamera", Add<Camera>("PageCamera", open));
            return go;
        }

        static ItemBookContentsPage ContentsPage(string name, AllItems allItems)
        {
            GameObject go = Prefab(name);
            GameObject line = Scene_Main_Visits.ButtonPrefab("ContentsLine");
            // There are two column transforms, Column1 and Column2. Each contents line is a
            // ContentsLine button prefab with its own item-name text.
            return Add<ItemBookContentsPage>(go, "allItems", allItems, "columns", new[] { (RectTransform)Obj("Column1", go).transform, (RectTransform)Obj("Column2", go).transform },
                "itemContentsButtonPrefab", Add<ItemContentsButton>(line, "text_ItemName", Text("Text_ItemName", line)));
        }

        static ItemBookPageLeft ItemPage(string name)
        {
            GameObject go = Prefab(name);
            GameObject button = Scene_Main_Visits.ButtonPrefab("InlineIndexButton");
            // The inline index button carries a Touchable child. The page reads its
            // InlineIndexButton back from the button object.
            Add<InlineIndexButton>(button, "touchable", Add<Touchable>("Touchable", button));
            return Add<ItemBookPageLeft>(go, "text_Title", Text("Text_Title", go), "text_Description", Text("Text_Description", go),
                "indexButtonContainer", Obj("IndexButtons", go).transform, "prefab_IndexButton", button.GetComponent<InlineIndexButton>());
        }

        static ItemBookPageRight SketchPage()
        {
            GameObject go = Prefab("ItemPageRight");
            return Add<ItemBookPageRight>(go, "image_Sketch", Add<Image>("Image_Sketch", go));
        }

        /// <summary>An index page: terms down a container 800 high, each with a line per item mentioning it.</summary>
        static GameObject IndexPage(string name, AllItems allItems)
        {
            GameObject go = Prefab(name);
            GameObject container = Obj("Entries", go);
            ((RectTransform)container.transform).sizeDelta = new Vector2(400, 800);
            GameObject entry = Prefab("IndexEntry");
            GameObject line = Scene_Main_Visits.ButtonPrefab("IndexLine");
            // Each index entry prefab holds an Items container and an ItemIndexButton line prefab
            // of its own.
            Add<IndexEntry>(entry, "text_Title", Text("Text_Title", entry), "itemContainer", Obj("Items", entry).transform,
                "prefab_ItemButton", Add<ItemIndexButton>(line, "text_ItemName", Text("Text_ItemName", line)));
            // entry.GetComponent<IndexEntry>() finds the component added just above.
            Add<ItemBookIndexPage>(go, "allItems", allItems, "container", container.transform, "prefab_IndexEntry", entry.GetComponent<IndexEntry>());
            return go;
        }

        static GemstoneBookPage GemstonePage(string name)
        {
            GameObject go = Prefab(name);
            GameObject visuals = Obj("PageVisuals", go);
            // All the gemstone page's texts and its sketch hang under PageVisuals, which is handed
            // over as pageVisuals.
            return Add<GemstoneBookPage>(go, "pageVisuals", visuals, "text_Title", Text("Text_Title", visuals), "text_Discipline", Text("Text_Discipline", visuals),
                "image_Sketch", Add<Image>("Image_Sketch", visuals), "text_PhysicalDescription", Text("Text_PhysicalDescription", visuals), "text_Description", Text("Text_Description", visuals));
        }

        static CurseBookPage CursePage(string name)
        {
            GameObject go = Prefab(name);
            GameObject entry = Prefab("CurseEntry");
            Add<CurseBookEntry>(entry, "text_Title", Text("Text_Title", entry), "text_Entry", Text("Text_Entry", entry));
            // Each curse page builds its own CurseEntry prefab, with a title and an entry text.
            return Add<CurseBookPage>(go, "prefab_CurseBookEntry", entry.GetComponent<CurseBookEntry>(), "container", Obj("Entries", go).transform);
        }
    }
}

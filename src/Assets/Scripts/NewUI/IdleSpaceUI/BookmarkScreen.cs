/*
 * Content screen that BookmarksPanel shows or hides for its bookmark.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace IdleSpaceUI
{
    public class BookmarkScreen : BookmarkTypeDependent
    {
    }
}

/*
 * Base for UI bound to one bookmark: it holds the serialized BookmarkType and the owning panel
 * given to Init. By default SetPressed shows or hides the whole GameObject.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace IdleSpaceUI
{
    public class BookmarkTypeDependent : MonoBehaviour
    {
        [SerializeField] protected BookmarkType bookmarkType;

        protected BookmarksPanel panel;

        public BookmarkType BookmarkType => bookmarkType;

        public void Init(BookmarksPanel panel)
        {
            this.panel = panel;
        }

        public virtual void SetPressed(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}

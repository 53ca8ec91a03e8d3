using System.Collections.Generic;
using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// Scrolls the children of obj along one axis, one item length apart. An item that has scrolled
    /// a whole length out at the start goes back to the end of the strip and is reported.
    /// </summary>
    public abstract class MovableObject : MonoBehaviour
    {
        public enum Directions
        {
            Horizontal,
            Vertical
        }

        public Directions direction;
        public RectTransform obj;
        public RectTransform mask;
        /// <summary> Canvas units a second. </summary>
        public float speed = 50f;
        protected List<RectTransform> items_to_move = new List<RectTransform>();

        protected virtual void Start()
        {
            foreach (Transform item in obj)
                items_to_move.Add((RectTransform)item);
        }

        private void Update()
        {
            for (int i = 0; i < items_to_move.Count; i++)
            {
                RectTransform item = items_to_move[i];
                bool vertical = direction == Directions.Vertical;
                float length = vertical ? item.rect.height : item.rect.width;
                Vector2 position = item.anchoredPosition;
                float along = (vertical ? position.y : position.x) - speed * Time.deltaTime;
                bool wrapped = along < -length;
                if (wrapped)
                    along += length * items_to_move.Count;
                item.anchoredPosition = vertical ? new Vector2(position.x, along) : new Vector2(along, position.y);
                if (wrapped)
                    ItemRepositioned(i);
            }
        }

        protected abstract void ItemRepositioned(int index);
    }
}

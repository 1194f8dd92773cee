using UnityEngine;
using UnityEngine.EventSystems;

namespace BraroLia
{
    /// <summary>
    /// A drag moves the level panel along x, held between leftBorderX and the x it had at Start.
    /// </summary>
    public class SwipePanelLevel : MonoBehaviour, IDragHandler
    {
        public float leftBorderX;
        private float startX;

        void Start()
        {
            startX = transform.position.x;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector3 position = transform.position;
            position.x = Mathf.Clamp(position.x + eventData.delta.x, leftBorderX, startX);
            transform.position = position;
        }
    }
}

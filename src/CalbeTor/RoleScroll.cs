/*
 * Swipeable row of role cards that snaps one card per swipe. Drag events feed pixel deltas into a
 * RectMove, which keeps the row offset in 16.16 fixed point. SetRolesPosition lays the cards out
 * one step apart from that offset, wraps them round the screen edges when loop is on, and moves
 * the cancel button beside the card nearest the centre. While nothing is pressed, Update lets
 * RectMove ease the row to its snap target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Security.Cryptography;


namespace CalbeTor
{
    public class RoleScroll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private RectMove move;
        int roleWidth = Screen.width * 1024 / 640;
        int roleHeight = Screen.width * 1024 / 640;

        /// <summary>
        /// Button position captured in Awake, while role 0 sits at x 0, so it acts as the button's
        /// offset from whichever card it follows.
        /// </summary>
        Vector3 cancleButtonPosOffset;
        private string[] roleLinkID = { "APP_STORE_ID_1", "APP_STORE_ID_2", "APP_STORE_ID_3", "APP_STORE_ID_4", "APP_STORE_ID_5" };

        public GameObject cancleButton;
        public GameObject[] roles;
        public bool loop;


        [SerializeField]
        private Vector2 startPoint;

        [SerializeField]
        private Vector2 endPoint;

        private Vector2 mouseDownPos;
        bool _pressed = false;

        /// <summary>
        /// Picks the card whose x plus the offset is nearest zero, keeping the lowest index on a
        /// tie, and moves the button to that card's x plus the offset.
        /// </summary>
        void SetCancleButtonPosition()
        {
            float min = Mathf.Abs(roles[0].transform.localPosition.x + cancleButtonPosOffset.x);
            int selectedIndex = 0;
            for (int i = 0; i < roles.Length; i++)
            {
                Vector3 p = roles[i].transform.localPosition;
                float temp = Mathf.Abs(p.x + cancleButtonPosOffset.x);
                if (min > temp)
                {
                    min = temp;
                    selectedIndex = i;
                }
            }
            min = roles[selectedIndex].transform.localPosition.x + cancleButtonPosOffset.x;
            cancleButton.transform.localPosition = new Vector3(min, cancleButtonPosOffset.y, cancleButtonPosOffset.z);
        }
        void SetRolesPosition()
        {
            // Whole-pixel part of the fixed-point offset; each later card sits one step further
            // right.
            int x = move.x >> 16;
            for (int i = 0; i < roles.Length; i++)
            {
                Vector3 v = roles[i].transform.localPosition;
                v.x = x;
                roles[i].transform.localPosition = v;
                x += move.x_step;
            }

            // With loop on, cards jump by whole steps so the row seems endless; x is recomputed
            // because the layout loop advanced it.
            if (loop)
            {
                x = move.x >> 16;
                if (x >= 0)
                {
                    // Walks down from the last card, so each moved card lands one step left of a
                    // card already placed; the last card goes left of role 0.
                    for (int i = roles.Length - 1; i >= 0; i--)
                    {
                        if (roles[i].transform.localPosition.x > (Screen.width + move.x_step) / 2)
                        {
                            Vector3 v;
                            if (i == roles.Length - 1)
                                v = roles[0].transform.localPosition;
                            else
                                v = roles[i + 1].transform.localPosition;
                            v.x -= move.x_step;
                            roles[i].transform.localPosition = v;
                        }
                    }
                    Vector3 p = roles[0].transform.localPosition;
                    // Once the offset reaches (n - 1) steps and role 0 is back at or left of
                    // centre, x is rebased to role 0's position and the target is set to 0.
                    if (x >= (roles.Length - 1) * move.x_step && p.x <= 0)
                    {
                        move.x = (int)(p.x * (1 << 16));
                        move.x_aim = 0;
                    }
                }
                else
                if (x < 0 && x > -Screen.width / 2)
                {
                    // A small leftward offset needs only the last card placed just left of role 0.
                    Vector3 v = roles[0].transform.localPosition;
                    v.x -= move.x_step;
                    roles[roles.Length - 1].transform.localPosition = v;
                }
                else
                if (x < -(Screen.width + move.x_step) / 2)
                {
                    // Mirror of the rightward case: cards past the left edge move one step right
                    // of their predecessor, and role 0 goes after the last card.
                    for (int i = 0; i < roles.Length; i++)
                    {
                        if (roles[i].transform.localPosition.x < -(Screen.width + move.x_step) / 2)
                        {
                            Vector3 v;
                            if (i == 0)
                                v = roles[roles.Length - 1].transform.localPosition;
                            else
                                v = roles[i - 1].transform.localPosition;
                            v.x += move.x_step;
                            roles[i].transform.localPosition = v;
                        }
                    }
                    Vector3 p = roles[0].transform.localPosition;
                    if (x < -(roles.Length - 1) * move.x_step && p.x >= 0)
                    {
                        move.x = (int)(p.x * (1 << 16));
                        move.x_aim = 0;
                    }
                }
            }
            SetCancleButtonPosition();
        }

		void IBeginDragHandler.OnBeginDrag (PointerEventData eventData)
		{
            _pressed = true;
            startPoint = eventData.pressPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            _pressed = true;
            endPoint = eventData.position;

            // Moving the finger right gives a negative delta, which XMoveMove turns into a larger
            // x; each event's float delta is truncated to whole pixels.
            int x_derta = (int)(startPoint.x - endPoint.x);

            move.XMoveMove(x_derta);
            SetRolesPosition();
            // So the next event applies only the movement since this one.
            startPoint = endPoint;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _pressed = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Setting the flag on touch stops Update's easing at once, before any drag starts.
            _pressed = true;
            mouseDownPos = eventData.position;
        }

        int SelectedRoleIndex()
        {
            for (int i = 0; i < roles.Length; i++)
            {
                if (Mathf.Abs(roles[i].transform.localPosition.x) < 10.0f)
                {
                    return i;
                }
            }
            return 0;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
                _pressed = false;
                // Chooses the snap target from how far and how fast the row was dragged; Update
                // then eases toward it.
                move.XMoveUp();
        }
        

        void Awake()
        {
            int width = 1220;
            roleWidth = width;
            roleHeight = width;

            move = new RectMove();

            Vector3 v = cancleButton.transform.localPosition;
            cancleButtonPosOffset = new Vector3(v.x, v.y, v.z);
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < roles.Length; i++)
            {
                RectTransform rt = roles[i].GetComponent<RectTransform>();
                // Each card and its first child are sized to 90 percent of the 1220 step, 1098
                // square, which leaves a gap between cards.
                rt.sizeDelta = new Vector2(roleWidth * 0.9f, roleHeight * 0.9f);
                RectTransform rt2 = roles[i].transform.GetChild(0).gameObject.GetComponent<RectTransform>();
                rt2.sizeDelta = new Vector2(roleWidth * 0.9f, roleHeight * 0.9f);
            }
            move.x = 0;
            move.x_aim = 0;
            // Slot 0 is the target and XMoveInto puts x on it, so the row starts still instead of
            // sliding in.
            move.XMoveSet(0, roles.Length, roleHeight, loop);
            move.XMoveInto();
            SetRolesPosition();
        }

        // Update is called once per frame
        void Update ()
        {
            if (!_pressed)
            {
                move.XMoveUpdate();
                SetRolesPosition();
            }
        }
    }
}

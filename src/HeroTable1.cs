/*
 * A draggable horizontal row of hero sprites that snaps to the nearest cell on release, tweens
 * there, shows that sprite's name and switches the bullet type. Awake records the resting
 * position, OnPress records where a press starts, OnDrag moves the row with the pointer, and
 * releasing calls Drop, which uses SetSequence to pick the index and SetPosition to move to it.
 * seq holds the selected index, counted in cellWidth steps left of the resting position.
 */
using UnityEngine;
using Holoville.HOTween;

public class HeroTable1 : MonoBehaviour {
        private UISprite[] heros;
        private Transform mTrans;
        private bool mIsDragging = false;
        private Vector3 mPosition;
        private Vector3 mLocalPosition;
        private Vector3 mDragStartPosition;
        private Vector3 mDragPosition;
        private Vector3 mStartPosition;
        public UILabel titleLabel;
        public UIMain UIMain;
        public float cellWidth = 160;
        public float cellHeight = 300;
        public float downScale = 0.4f;
        public int cellTotal = 6;
        public int seq = 3;
        void Start()
        {
            heros = gameObject.GetComponentsInChildren<UISprite>();

            foreach (var item in heros){ item.transform.parent.GetComponent<HeroItem>().downScale = downScale; }

            // Runs with the inspector seq before cellTotal is set and without clamping, so the row
            // needs more than seq sprites.
            SetPosition(false);

            cellTotal = heros.Length;
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            // The collider spans every cell: 6 cells of 160 give width 960 centred at 400, from
            // -80 to 880.
            collider.size = new Vector3(cellWidth * cellTotal, cellHeight, 1.0f);
            collider.center = new Vector3(cellWidth * (cellTotal-1) * 0.5f, 0.0f, 0.0f);

            GetComponent<UIGrid>().Reposition();
        }
        void Awake()
        {
            mTrans = transform;
            mPosition = mTrans.position;
            mLocalPosition = mTrans.localPosition;
        }
        void SetSequence(bool isRight)
        {
            Vector3 move = mLocalPosition - mTrans.localPosition;
            // Offset in cells, clamped to 0..cellTotal-1: a row dragged 330 left gives 330/160 =
            // 2.06, rounded to 2.
            seq = (int)Mathf.Round(move.x/cellWidth);
            if(seq >= cellTotal)
            {
                seq= cellTotal -1;
            }
            if(seq <= 0)
            {
                seq=0;
            }
        }
        void SetPosition(bool isMotion)
        {
            Vector3 temp = mLocalPosition;
            // Target is the resting position minus seq cells, so seq 2 shifts x by -320.
            temp -= new Vector3(seq * cellWidth, 0, 0);

            if (isMotion)
            {
                TweenParms tp = new TweenParms();
                tp.Prop("localPosition", temp);
                tp.Ease(EaseType.Linear);
                HOTween.To(mTrans, 0.1f, tp);
                HOTween.Play();
            }
            else
            {
                mTrans.localPosition = temp;
            }
            if (titleLabel != null) { titleLabel.text = heros[seq].spriteName; }

            if (titleLabel != null)
            {
                // Reads the eighth character of the sprite name as a digit and maps 4 to 0;
                // int.Parse throws if it is not a digit.
                int weaponType = int.Parse(heros[seq].spriteName.Substring(7, 1));
                weaponType = weaponType == 4 ? 0 : weaponType;
                UIMain.OnClick_ChangeBullet(weaponType);
            }
        }
        void Drop()
        {
            if ((mDragPosition - mDragStartPosition).x > 0)
            {
                SetSequence(true);
            }
            else
            {
                SetSequence(false);
            }
            SetPosition(true);
        }
        void OnDrag(Vector2 delta)
        {
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
            Vector3 currentWorldPos = ray.GetPoint(0);
            // Only the left mouse button (-1) or the first touch (0) drags.
            if (UICamera.currentTouchID == -1 || UICamera.currentTouchID == 0)
            {
                if (!mIsDragging)
                {
                    mIsDragging = true;
                    // The first drag event only arms dragging; movement starts on the next one,
                    // and this point sets Drop's direction.
                    mDragPosition = currentWorldPos;
                }
                else
                {
                    // Press-time position plus pointer travel since the press, applied to x only.
                    Vector3 newPosition = mStartPosition - (mDragStartPosition - currentWorldPos);
                    mTrans.position = new Vector3(newPosition.x, mTrans.position.y, mTrans.position.z);
                }
            }
        }
        void OnPress(bool isPressed)
        {
            mIsDragging = false;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
                // GetPoint(0) is the ray origin, the pointer on the camera's near plane.
                mDragStartPosition = ray.GetPoint(0);
                mStartPosition = mTrans.position;
                col.enabled = !isPressed;
            }
            if (!isPressed)
            {
                Drop();
            }
        }
}

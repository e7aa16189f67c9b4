/*
 * Runs one platform of the jump game. On enable it may randomly become an exploding step, and the
 * odds rise with GameCtrl.Score; it also gets a random footprint and drops into place if a game is
 * running. While enabled it hears GameCtrl's jump and restart events and counts jumps until it
 * shrinks away. Exploding steps ignore jumps: ReadTime reddens and flashes the cube, then Recovery
 * blows it up. CancelExplode turns a step back into a normal one.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using SpinJump;

namespace Jump
{
    public class Step : MonoBehaviour
    {
        public ParticleSystem Explode;

        public Transform Cube;
        public Transform Board;
        public TextMesh Text_Board;
        /// <summary>
        /// Backing field for Direction; only the property setter rotates the cube.
        /// </summary>
        int _direction;
        public bool Bo_Explode;
        public bool ChangeAngle;
        private Material Mmaterial;
        private Color StartColor;
        private float StartY;

        public int JumpCount;
        public int Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
                // With ChangeAngle set, -1 leaves the cube at 0 degrees on Y and any other value
                // turns it to -45.
                if (ChangeAngle)
                {
                    if (value == -1)
                        Cube.transform.SetLocalEulerAnglesY(0);
                    else
                        Cube.transform.SetLocalEulerAnglesY(-45);
                }
            }
        }

        float LimitScale
        {
            // Lower bound of the random size factor: 0.8 at score 0, falling linearly to 0.5 at
            // score 200 and beyond, so score 100 gives 0.65.
            get { return Mathf.Lerp(0.8f, 0.5f, Mathf.Min(1f, GameCtrl.Score / 200f)); }
        }

        Color CurrectColor
        {
            get { return Mmaterial.GetColor("_EmissionColor"); }
        }

        /// <summary>
        /// Caches the original emission and height: CancelExplode fades back to the first, and the
        /// drop-in tween lands on the second.
        /// </summary>
        void Awake()
        {
            Mmaterial = Cube.GetComponent<MeshRenderer>().material;
            StartColor = Mmaterial.GetColor("_EmissionColor");
            StartY = Cube.localPosition.y;
        }

        void OnEnable()
        {
            // Random.Range(10, 100) yields 10 to 99, so no step explodes below score 10; at score
            // 40 the chance is 31 in 90, and it caps at 71 in 90 from score 80.
            if (!GameCtrl.Bo_ShowPoetry)
                Bo_Explode = Random.Range(10, 100) <= Mathf.Min(80, GameCtrl.Score);
            else
            {
                // Lowering the count means JumpEvent needs one more jump before it reaches 1 and
                // recycles the step.
                JumpCount--;
            }
            if (Bo_Explode)
                Mmaterial.SetColor("_EmissionColor", Color.Lerp(StartColor, Color.red, 0.4f));
            // Width and depth are multiplied by a factor in [LimitScale, 1]; height is forced back
            // to 1.
            Vector3 _tempScale = Cube.localScale * Random.Range(LimitScale, 1);
            _tempScale.y = 1f;
            Cube.localScale = _tempScale;
            if (GameCtrl.Bo_GameStart)
            {
                Cube.SetLocalPositionY(5);
                Cube.DOLocalMoveY(StartY, 1).SetEase(Ease.OutBounce);
            }
            // OnDisable removes these handlers again, so a disabled or destroyed step stops
            // receiving events.
            GameCtrl.GameRestartEvent += GameRestart;
            GameCtrl.JumpEvent += JumpEvent;
        }

        void OnDisable()
        {
            GameCtrl.GameRestartEvent -= GameRestart;
            GameCtrl.JumpEvent -= JumpEvent;
        }

        public void SetText(string _str)
        {
            if (string.IsNullOrEmpty(_str))
                return;
            Text_Board.text = _str;
            SetBoard();
        }

        void SetBoard()
        {
            // The board goes right and turned 30 degrees when GameCtrl.Direction is 1, and is
            // mirrored otherwise. Unparenting keeps it in place while the step shrinks.
            if (GameCtrl.Direction == 1)
            {
                Board.localPosition = new Vector3(2, 6f, -1.5f);
                Board.localEulerAngles = new Vector3(0, 30, 0);
                Board.localScale = new Vector3(4.5f, 0.1f, 1);
            }
            else
            {
                Board.localPosition = new Vector3(-2, 6f, -1.5f);
                Board.localEulerAngles = new Vector3(0, -30, 0);
                Board.localScale = new Vector3(4.5f, 0.1f, 1);
            }
            Board.gameObject.SetActive(true);
            Board.parent = null;
        }

        public void ReadTime()
        {
            if (!Bo_Explode)
                return;
            float _value = 0;
            // The emission blends from its present color to full red over 0.7 seconds, then
            // IE_Shine flashes it.
            Color _currColor = CurrectColor;
            DOTween.To(() => { return _value; }, (x) => { _value = x; }, 1, 0.7f).OnUpdate(() =>
            {
                Mmaterial.SetColor("_EmissionColor", Color.Lerp(_currColor, Color.red, _value));
            }).OnComplete(() =>
            {
                StartCoroutine(IE_Shine());
            });
        }

        IEnumerator IE_Shine()
        {
            Mmaterial.SetColor("_EmissionColor", Color.red * 0.5f);
            yield return new WaitForSeconds(0.1f);
            Mmaterial.SetColor("_EmissionColor", Color.red);
            yield return new WaitForSeconds(0.1f);
            Mmaterial.SetColor("_EmissionColor", Color.red * 0.5f);
            yield return new WaitForSeconds(0.1f);
            Mmaterial.SetColor("_EmissionColor", Color.red);
            yield return new WaitForSeconds(0.1f);
            // The player dies only if the game still runs and this is still their current step.
            Recovery();
            if (GameCtrl.Bo_GameStart && GameCtrl.CurrentStep == this)
                GameCtrl.instance.PlayerDie();
        }

        public void Recovery()
        {
            JumpCount++;
            // The board is reparented so that destroying the step also removes it.
            Board.SetParent(transform);
            if (Bo_Explode)
            {
                AudioManager.Play(0);
                Explode.Play();
                Cube.gameObject.SetActive(false);
                // The 2-second delay lets the particle effect finish.
                Destroy(gameObject, 2);
            }
            else
            {
                transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            }
        }

        public void CancelExplode()
        {
            // Once the flag is cleared, JumpEvent and Recovery treat the step as normal.
            // CurrectColor is reread on every update, so each frame blends from an already blended
            // color and reaches StartColor when _value hits 1.
            Bo_Explode = false;
            float _value = 0;
            DOTween.To(() => { return _value; }, (x) => { _value = x; }, 1, 0.5f).OnUpdate(() =>
            {
                Mmaterial.SetColor("_EmissionColor", Color.Lerp(CurrectColor, StartColor, _value));
            });
        }

        void GameRestart()
        {
            Board.SetParent(transform);
            Destroy(gameObject);
        }

        void JumpEvent()
        {
            if (Bo_Explode)
                return;
            // A step that starts at 0 counts up on the first jump and is recycled on the second.
            if (JumpCount == 1)
                Recovery();
            else
                JumpCount++;
        }
    }
}

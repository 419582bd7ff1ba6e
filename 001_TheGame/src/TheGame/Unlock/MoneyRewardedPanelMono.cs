/*
 * Runs a choice panel that follows a world point above an unlocker. Its two buttons only raise
 * flags, which the unlock logic polls and clears during its own update. Show starts a slide-in or
 * slide-out coroutine after stopping any that is still running. LateUpdate keeps the panel placed
 * over the world point pos until it is hidden. ShakeMoney runs a separate one-pass animation that
 * nudges the price text and briefly shrinks the panel.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Unlock
{
    public class MoneyRewardedPanelMono : MonoBehaviour
    {
        public RectTransform canvas;
        public RectTransform panelTransform;
        /// <summary>
        /// This is the world point the panel follows and slides towards.
        /// </summary>
        public Transform pos;

        /// <summary>
        /// These hold the running coroutines so that a new request can stop the old one first.
        /// </summary>
        private Coroutine shakeMoney;
        private Coroutine showHideRoutine;
        /// <summary>Set by Show(false): the panel slides away and no longer follows its point.</summary>
        private bool hidden;

        public Button rewardedButton;
        public Button payButton;

        /// <summary>
        /// Each flag is raised by its button listener and stays set until the poller or Show(true)
        /// clears it.
        /// </summary>
        [System.NonSerialized] public bool rewardedClicked = false;
        [System.NonSerialized] public bool payClicked = false;

        public TextMeshProUGUI priceText;

        /// <summary>
        /// This is true only while CShow's slide runs and turns false once the slide ends.
        /// </summary>
        public bool Visible { get; private set; }

        private void OnRewardedClicked()
        {
            rewardedClicked = true;
        }

        private void OnPayClicked()
        {
            payClicked = true;
        }

        private void OnEnable()
        {
            rewardedButton.onClick.AddListener(OnRewardedClicked);
            payButton.onClick.AddListener(OnPayClicked);
        }

        private void OnDisable()
        {
            // This removes every listener on the rewarded button, not just this one. Pairing it
            // with OnEnable stops re-enabling from adding duplicate listeners.
            rewardedButton.onClick.RemoveAllListeners();
            payButton.onClick.RemoveListener(OnPayClicked);
        }

        public void Show(bool show)
        {
            if (show == true)
            {
                // Clears clicks left over from an earlier showing so they are not acted on again.
                rewardedClicked = false;
                payClicked = false;
            }
            
            // Stopping the old slide first keeps two coroutines from writing the position at the
            // same time.
            if (showHideRoutine != null)
            {
                StopCoroutine(showHideRoutine);
            }
            hidden = !show;
            showHideRoutine = StartCoroutine(show ? CShow() : CHide());
        }

        private IEnumerator CShow()
        {
            yield return new WaitForFixedUpdate();

            Vector2 startPosition = panelTransform.position;
            Vector2 targetPosition = pos.position;
            float elapsedTime = 0f;

            LeanTween.scale(panelTransform, Vector3.one * 1.25f, .2f);

            Visible = true;
            while (elapsedTime < 1)
            {
                elapsedTime += Time.fixedDeltaTime;

                // This is an ease-out curve: sin(t·π/2) rises fast and then levels off; for
                // example, t = 0.5 gives about 0.71. The loop runs for about one second of fixed
                // steps.
                float lerpValue = Mathf.Sin(elapsedTime * Mathf.PI / 2);
                panelTransform.position = Vector3.Lerp(startPosition, targetPosition, lerpValue);
                yield return new WaitForFixedUpdate();
            }
            // elapsedTime can pass 1 on the last step, so the position is snapped to the exact
            // target.
            panelTransform.position = targetPosition;
            LeanTween.scale(panelTransform, Vector3.one, .2f);
            Visible = false;
        }

        private IEnumerator CHide()
        {
            yield return new WaitForFixedUpdate();

            Vector2 startPosition = panelTransform.position;
            // The slide-out target is the fixed world position (-100, -100), which does not depend
            // on the camera or pos.
            Vector2 targetPosition = new Vector2(-100, -100f);
            float elapsedTime = 0f;

            while (elapsedTime < 1)
            {
                elapsedTime += Time.fixedDeltaTime;

                float lerpValue = Mathf.Sin(elapsedTime * Mathf.PI / 2);
                panelTransform.position = Vector3.Lerp(startPosition, targetPosition, lerpValue);
                yield return new WaitForFixedUpdate();
            }
            panelTransform.position = targetPosition;
        }

        public void ShakeMoney()
        {
            if (shakeMoney != null)
                StopCoroutine(shakeMoney);
            shakeMoney = StartCoroutine(CShakeMoney());
        }

        private IEnumerator CShakeMoney()
        {
            yield return new WaitForFixedUpdate();

            Vector2 startPosition = priceText.transform.position;
            Vector2 targetPosition = startPosition + Random.insideUnitCircle * 5;
            float elapsedTime = 0f;

            // The yield break at the end of the body limits this to one pass. The text moves out
            // to a random offset of up to 5 units and back, while the panel scale eases towards
            // 0.9 and then snaps to 1.
            while (true)
            {
                while (elapsedTime < 1)
                {
                    elapsedTime += Time.fixedDeltaTime;
                    float lerpValue = Mathf.Sin(elapsedTime * Mathf.PI / 2);
                    priceText.transform.position = Vector3.Lerp(startPosition, targetPosition, lerpValue);
                    yield return new WaitForFixedUpdate();
                }
                priceText.transform.position = targetPosition;
                elapsedTime = 0;

                Vector2 currentPosition = priceText.transform.position;
                var panelScale = panelTransform.localScale;

                while (elapsedTime < 1)
                {
                    elapsedTime += Time.fixedDeltaTime;

                    float lerpValue = Mathf.Sin(elapsedTime * Mathf.PI / 2);
                    priceText.transform.position = Vector3.Lerp(currentPosition, startPosition, lerpValue);

                    panelTransform.localScale = Vector3.Lerp(panelScale, 0.9f * Vector3.one, lerpValue);

                    yield return new WaitForFixedUpdate();
                }
                panelTransform.localScale = Vector3.one;
                priceText.transform.position = startPosition;
                yield break;
            }
        }

        /// <summary>
        /// Position is updated in LateUpdate so it uses the camera pose after this frame's
        /// movement.
        /// A hidden panel stays where it slid to.
        /// </summary>
        private void LateUpdate()
        {
            if (!hidden)
                UpdatePos();
        }

        private void UpdatePos()
        {
            // Maps the viewport point (0 to 1) to coordinates centred on the canvas using x =
            // vx·width − width/2; for example, a width of 1080 and vx of 0.75 give 270.
            var viewportPoint = Camera.main.WorldToViewportPoint(pos.position);
            var canvasPosition = new Vector2(
          ((viewportPoint.x * canvas.sizeDelta.x) - (canvas.sizeDelta.x * 0.5f)),
          ((viewportPoint.y * canvas.sizeDelta.y) - (canvas.sizeDelta.y * 0.5f)));
            panelTransform.localPosition = canvasPosition;
        }
    }
}

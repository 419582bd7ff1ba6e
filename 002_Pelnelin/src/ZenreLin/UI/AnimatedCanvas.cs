/*
 * Shows and hides a pop-up canvas with a background color fade and a container animation that
 * either slides from one edge or scales from zero. On enable it fades in and animates the
 * container from a computed closed pose to its current pose. Remove fades out, animates back to
 * the closed pose, deactivates the GameObject and then restores the container's open pose, so the
 * next show starts from it. The static ActivePopupNumber counts enabled instances across all
 * pop-ups, and the removed flag keeps OnEnable from starting the show animations while a removal
 * is under way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Pelnelin.Tween.Easing;
using ZenreLin.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace ZenreLin.UI
{
    [RequireComponent(typeof(Canvas))]
    public class AnimatedCanvas : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance: OnEnable adds one and OnDisable subtracts one, both skipped
        /// when container is null, so two shown pop-ups give 2 and hiding one leaves 1.
        /// </summary>
        public static int ActivePopupNumber { get; private set; }

        /// <summary>
        /// A click on any of these calls Remove with no callback; entries must not be null, since
        /// Awake dereferences each one.
        /// </summary>
        [SerializeField] private Button[] closeButtons;
        [SerializeField] private RectTransform container;
        [SerializeField] private int sortingOrder;
        [SerializeField] private float animationInDuration;
        [SerializeField] private float animationOutDuration;
        [SerializeField] private AnimationType animationType;
        [SerializeField] private EaseEnum animationEaseEnum;
        public Image backgroundImageForFading;
        public Color backgroundImageColor;
        public Color backgroundImageFadeColor;

        private Canvas canvas;
        /// <summary>
        /// True from a Remove call until CRemove has deactivated the object and reset the
        /// container.
        /// </summary>
        private bool removed;

        private void Awake()
        {
            canvas = GetComponent<Canvas>();
            foreach (var button in closeButtons)
            {
                button.onClick.AddListener(OnCloseButtonClicked);
            }
        }

        private IEnumerator Start()
        {
            Canvas parentWindow = GetComponentInParent<Canvas>();
            canvas.sortingLayerID = parentWindow.sortingLayerID;
            // The serialized sortingOrder replaces the Canvas component's own value.
            canvas.sortingOrder = sortingOrder;
            if (backgroundImageForFading is null)
            {
                yield break;
            }

            backgroundImageForFading.color = backgroundImageColor;
            yield return FadeBackground(animationInDuration, false);
        }

        /// <summary>
        /// reverse = false fades from backgroundImageColor to backgroundImageFadeColor, and reverse
        /// = true goes the other way. A pop-up with no background image has nothing to fade.
        /// </summary>
        private IEnumerator FadeBackground(float duration, bool reverse)
        {
            if (backgroundImageForFading == null)
                yield break;
            Timer timer = new Timer(duration);

            while (timer.Active)
            {
                // Color.Lerp clamps its factor to 0..1, so a percent past 1 holds the end color.
                if (reverse)
                {
                    backgroundImageForFading.color =
                        Color.Lerp(backgroundImageFadeColor, backgroundImageColor, timer.GetAsPercent());
                }
                else
                {
                    backgroundImageForFading.color =
                        Color.Lerp(backgroundImageColor, backgroundImageFadeColor, timer.GetAsPercent());
                }

                yield return null;
            }

            // Sets the exact end color, since the last frame inside the loop may stop short of
            // full progress.
            backgroundImageForFading.color = reverse ? backgroundImageColor : backgroundImageFadeColor;
        }

        private IEnumerator PlayAnimation(AnimationType type, float duration, bool reverse = false)
        {
            // For Scale these positions stay zero and are never applied; the slide types use only
            // closedPosition.
            Vector2 closedPosition = Vector2.zero;
            Vector3 closedScale = Vector3.zero;
            EasingFunction easingFunction = GetEasingFunction(animationEaseEnum);
            if (type == AnimationType.SlideFromBottom)
            {
                Rect canvasRect = ((RectTransform) transform).rect;
                // Canvas height 1080 and container height 400 give a closed y of 1080 + 200 = 1280
                // with x kept; the Vector3 becomes a Vector2 by dropping z.
                closedPosition =
                    new Vector3(container.anchoredPosition.x, canvasRect.height + container.rect.height * 0.5f);
            }

            if (type == AnimationType.SlideFromRight)
            {
                // Right closed x mirrors the bottom case: canvas width plus half the container
                // width, with y kept.
                closedPosition = new Vector2(((RectTransform) transform).rect.width + container.rect.width * 0.5f, container.anchoredPosition.y);
            }

            if (type == AnimationType.SlideFromTop)
            {
                // Top closed y mirrors the left case: half the container height, with x kept.
                closedPosition = new Vector2(container.anchoredPosition.x, container.rect.height * 0.5f);
            }

            if (type == AnimationType.SlideFromLeft)
            {
                closedPosition = new Vector2(container.rect.width * 0.5f, container.anchoredPosition.y);
            }
            else
            {
                closedScale = Vector3.zero;
            }

            // The open pose is whatever the container holds when the call starts, so the show
            // animation ends where the container sat and the hide animation starts from its
            // current pose.
            Vector2 openPosition = container.anchoredPosition;
            Vector3 openScale = container.localScale;
            Timer timer = new Timer(duration);

            while (timer.Active)
            {
                // reverse moves open to closed for hiding, otherwise closed to open for showing.
                // The eased percent goes to Lerp, which clamps it to 0..1, so easings that
                // overshoot are cut at both ends.
                if (reverse)
                {
                    switch (type)
                    {
                        case AnimationType.SlideFromLeft:
                        case AnimationType.SlideFromRight:
                        case AnimationType.SlideFromBottom:
                        case AnimationType.SlideFromTop:
                            container.anchoredPosition =
                                Vector2.Lerp(openPosition, closedPosition,
                                    easingFunction(timer.GetAsPercent()));
                            break;

                        case AnimationType.Scale:
                            container.localScale =
                                Vector3.Lerp(openScale, closedScale, easingFunction(timer.GetAsPercent()));
                            break;
                    }
                }
                else
                {
                    switch (type)
                    {
                        case AnimationType.SlideFromLeft:
                        case AnimationType.SlideFromRight:
                        case AnimationType.SlideFromBottom:
                        case AnimationType.SlideFromTop:
                            container.anchoredPosition =
                                Vector2.Lerp(closedPosition, openPosition,
                                    easingFunction(timer.GetAsPercent()));
                            break;

                        case AnimationType.Scale:
                            container.localScale =
                                Vector3.Lerp(closedScale, openScale, easingFunction(timer.GetAsPercent()));
                            break;
                    }
                }

                yield return null;
            }

            // Sets the exact final pose, because the loop can end before a frame at full progress.
            if (reverse)
            {
                switch (type)
                {
                    case AnimationType.SlideFromLeft:
                    case AnimationType.SlideFromRight:
                    case AnimationType.SlideFromBottom:
                    case AnimationType.SlideFromTop:
                        container.anchoredPosition = closedPosition;
                        break;

                    case AnimationType.Scale:
                        container.localScale = closedScale;
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case AnimationType.SlideFromLeft:
                    case AnimationType.SlideFromRight:
                    case AnimationType.SlideFromBottom:
                    case AnimationType.SlideFromTop:
                        container.anchoredPosition = openPosition;
                        break;

                    case AnimationType.Scale:
                        container.localScale = openScale;
                        break;
                }
            }
        }

        private void OnCloseButtonClicked() { Remove(); }

        /// <summary>
        /// Does nothing while the component is disabled. Once the pop-up is hidden, its container
        /// is back at its open pose, so a later OnEnable plays the in animation again.
        /// </summary>
        public void Remove(Action onComplete = null)
        {
            if (enabled)
            {
                StartCoroutine(CRemove(onComplete));
                removed = true;
            }
        }

        private IEnumerator CRemove(Action onComplete)
        {
            // Must be read before PlayAnimation runs, because that leaves the container at its
            // closed pose.
            var (openPosition, openScale) = (container.anchoredPosition, container.localScale);
            // The fade and then the slide or scale run one after the other, each given
            // animationOutDuration, so 0.3 gives two 0.3-second phases before deactivation.
            yield return StartCoroutine(FadeBackground(animationOutDuration, true));
            yield return StartCoroutine(PlayAnimation(animationType, animationOutDuration, true));
            // Deactivating calls OnDisable, which stops this component's coroutines and lowers
            // ActivePopupNumber.
            gameObject.SetActive(false);
            (container.anchoredPosition, container.localScale, removed) = (openPosition, openScale, false);
            // Runs only after deactivation and the reset; if a disable stops this coroutine
            // earlier, the callback is skipped.
            onComplete?.Invoke();
        }

        private void OnEnable()
        {
            // With no container, neither the animations nor the counter change; OnDisable makes
            // the same check, so the count stays balanced.
            if (container == null)
            {
                return;
            }

            if (!removed)
            {
                // Clears fades or animations still running on this component before the show ones
                // start.
                StopAllCoroutines();
                StartCoroutine(FadeBackground(animationInDuration, false));
                StartCoroutine(PlayAnimation(animationType, animationInDuration));
            }

            ActivePopupNumber++;
        }

        private void OnDisable()
        {
            if (container == null)
            {
                return;
            }

            StopAllCoroutines();
            ActivePopupNumber--;
        }

        /// <summary>
        /// The slide types move container.anchoredPosition between a closed edge pose and the open
        /// pose; Scale moves localScale between zero and the open scale.
        /// </summary>
        private enum AnimationType
        {
            SlideFromLeft,
            SlideFromRight,
            SlideFromBottom,
            SlideFromTop,
            Scale,
        }
    }
}

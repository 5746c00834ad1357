/*
 * Plays a short spring wobble. Two groups of transforms rock about z in four 0.2 s steps, and
 * every transform except the first in each group also bobs vertically. Attachments bob the same
 * way with their own amplitudes. Shake ignores calls while the last stored rotation sequence is
 * still playing.
 */
using DG.Tweening;
using UnityEngine;

public class SpringAnimator : MonoBehaviour 
{
       public Transform[] _spring1;
        public Transform[] _spring2;
        public Transform[] _attachments;
        /// <summary>
        /// Amplitude multiplier per attachment, read by AnimateAttachment. It needs an entry for
        /// each index AnimateAttachment is given.
        /// </summary>
        public int[] _attachmentsIndex;
        public AudioClip sound;
        

        /// <summary>
        /// Holds only the most recently created rotation sequence, so the replay check and the
        /// phase sync follow that one.
        /// </summary>
        private Sequence _sequence;


        private const float duration = 0.2f;

        public void Shake()
        {
            if (_sequence != null && _sequence.IsPlaying())
            {
                return;
            }
            Sound.PlayClip(sound);
            for (int i = 0; i < _spring1.Length; i++)
            {
                Sequence rotateTween = DOTween.Sequence();
                // The angles -13.8, -11.3, -8.8 and -11.3 swing 2.5° either side of -11.3 over 0.8
                // s.
                rotateTween.Append(_spring1[i].DOLocalRotate(Vector3.forward * -13.8f, duration));
                rotateTween.Append(_spring1[i].DOLocalRotate(Vector3.forward * -11.3f, duration));
                rotateTween.Append(_spring1[i].DOLocalRotate(Vector3.forward * -8.8f, duration));
                rotateTween.Append(_spring1[i].DOLocalRotate(Vector3.forward * -11.3f, duration));
                rotateTween.Play();
                _sequence = rotateTween;
                // The first transform only rotates, and the others bob with an amplitude that
                // grows with their index.
                if (i == 0) continue;
                Sequence offsetTween = DOTween.Sequence();
                // The relative moves +a, -a, -a, +a sum to zero, so each transform ends where it
                // started; for i = 2, a = 0.09.
                offsetTween.Append(_spring1[i].DOLocalMoveY(0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring1[i].DOLocalMoveY(-0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring1[i].DOLocalMoveY(-0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring1[i].DOLocalMoveY(0.045f * i, duration).SetRelative());
            }

            for (int i = 0; i < _spring2.Length; i++)
            {
                Sequence rotateTween = DOTween.Sequence();
                // Mirrors the first group, swinging 2.5° either side of 15.
                rotateTween.Append(_spring2[i].DOLocalRotate(Vector3.forward * 17.5f, duration));
                rotateTween.Append(_spring2[i].DOLocalRotate(Vector3.forward * 15f, duration));
                rotateTween.Append(_spring2[i].DOLocalRotate(Vector3.forward * 12.5f, duration));
                rotateTween.Append(_spring2[i].DOLocalRotate(Vector3.forward * 15f, duration));
                rotateTween.Play();
                _sequence = rotateTween;
                if (i == 0) continue;
                Sequence offsetTween = DOTween.Sequence();
                offsetTween.Append(_spring2[i].DOLocalMoveY(0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring2[i].DOLocalMoveY(-0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring2[i].DOLocalMoveY(-0.045f * i, duration).SetRelative());
                offsetTween.Append(_spring2[i].DOLocalMoveY(0.045f * i, duration).SetRelative());
            }

            for (int i = 0; i < _attachments.Length; i++)
            {
                // Attachments tagged SpringNotAnimate stay still, and AnimateAttachment repeats
                // this check for direct callers.
                if (_attachments[i].tag == "SpringNotAnimate")
                    continue;
                AnimateAttachment(i);
            }
        }

        public void AnimateAttachment(int i)
        {
            if (_attachments[i].tag == "SpringNotAnimate")
                return;
            int index = _attachmentsIndex[i]; 
            Sequence offsetTween = DOTween.Sequence();
            offsetTween.Append(_attachments[i].DOLocalMoveY(0.045f * index, duration).SetRelative());
            offsetTween.Append(_attachments[i].DOLocalMoveY(-0.045f * index, duration).SetRelative());
            offsetTween.Append(_attachments[i].DOLocalMoveY(-0.045f * index, duration).SetRelative());
            offsetTween.Append(_attachments[i].DOLocalMoveY(0.045f * index, duration).SetRelative());
            // During a shake, the new tween jumps to the running sequence's position so the
            // attachment moves in step with the springs.
            if (_sequence != null && _sequence.IsPlaying())
            {
                offsetTween.fullPosition = _sequence.fullPosition;
            }


        }
}

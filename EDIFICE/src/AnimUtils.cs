/*
 * Places child animations on a parent Animation's 0–1 timeline by turning millisecond offsets and
 * lengths into fractions of a total time, clamping both ends at 1.
 */
using Xamarin.Forms;
using System;

namespace EDIFICE
{
	public class AnimUtils
	{
		public static void AddAnimation(Animation aAnimation, Action<double> aAnimCallback,
			double aTotalTime, double aOffset, double aAnimTime, double aStartVal = 0, double aEndVal = 1, Easing aEasing = null)
		{
			// Total 1500, offset 300 and length 400 place the child at 0.2–0.467.
			var aDuration = aAnimTime / aTotalTime;
			var aStart = aOffset / aTotalTime;
			var animStart = Math.Min(aStart, 1.0);
			var animEnd = Math.Min(animStart + aDuration, 1.0);
			var animation = new Animation(aAnimCallback, aStartVal, aEndVal, aEasing, null);

			aAnimation.Add(animStart, animEnd, animation);
		}

		public static void AddLoopAnimation(Animation aAnimation, Action<double> aAnimCallback,
			double aTotalTime, double aAnimTime, double aStartVal, double aEndVal, Easing aEasing)
		{
			// Repeats back to back, with offset 0 and the period equal to the animation length.
			AddLoopAnimation(aAnimation, aAnimCallback, aTotalTime, 0, aAnimTime, aAnimTime,
							 aStartVal, aEndVal, aEasing);
		}

		public static void AddLoopAnimation(Animation aAnimation, Action<double> aAnimCallback,
			double aTotalTime, double aOffset, double aDuration, double aAnimTime,
			double aStartVal, double aEndVal, Easing aEasing)
		{
			var aDuration2 = aAnimTime / aTotalTime;
			var aStart = aOffset / aTotalTime;
			var durationRate = aDuration / aTotalTime;
			// Adds one child per period until the total is covered. Total 1000, offset 0 and
			// period 300 give ceil(3.33) = 4 children at 0, 0.3, 0.6 and 0.9, the last ending
			// clamped at 1.
			int repeatCount = (int)Math.Ceiling((aTotalTime - aOffset) / aDuration);

			for (var i = 0; i < repeatCount; i++)
			{
				var animStart = Math.Min((durationRate * i) + aStart, 1.0);
				var animEnd = Math.Min(animStart + aDuration2, 1.0);
				var animation = new Animation(aAnimCallback, aStartVal, aEndVal, aEasing, null);

				aAnimation.Add(animStart, animEnd, animation);
			}
		}
	}
}

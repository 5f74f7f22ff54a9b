/*
 * Shows a spinner of 24 copies of one image, rotated in 15° steps through a full turn and hidden
 * at first. StartAnimation runs a 1559 ms animation that repeats without end. In it each copy, 33
 * ms after the one before, jumps to full opacity and fades to 0.2, so together they form a turning
 * trail. AbortAnimation stops it by the name stored at start.
 */
using Xamarin.Forms;
using CASIO_UI_Kit;

namespace EDIFICE
{
	public class AnimLoadingView : AbsoluteLayout
	{
		private const int IMAGE_NUM = 24;
		private const int ROTATION_ANGLE = 15;
		private const double ALPHA_MAX_RANGE = 100;
		private const double ALPHA_MIN_RANGE = 30.4;

		private string mAnimName;

		private double mImageWidth = 126;
		private double mImageHeight = 126;
		private double mAnimationTime;

		private CasioImage[] mImage = new CasioImage[IMAGE_NUM];

		public AnimLoadingView(string aImageName, double aImageWidth, double aImageHeight)
		{
			WidthRequest = aImageWidth;
			HeightRequest = aImageHeight;

			mImageWidth = aImageWidth;
			mImageHeight = aImageHeight;

			// 画像.
			for (int index = 0; index < IMAGE_NUM; index++)
			{
				mImage[index] = new CasioImage
				{
					Source = aImageName,
					Rotation = ROTATION_ANGLE * index,
					Opacity = 0,
				};

				AbsoluteLayout.SetLayoutFlags(mImage[index], AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(mImage[index], new Rectangle(0.5, 0.5, mImageWidth, mImageHeight));
				Children.Add(mImage[index]);
			}
		}

		public void StartAnimation()
		{
			mAnimationTime = 0;

			Animation anim = new Animation
				((time) =>
				{
					int cnt = 0;
					for (; cnt < IMAGE_NUM; cnt++)
					{
						var image = mImage[cnt];

						// mAnimationTime gains 1559 per finished cycle, so this is total elapsed
						// time minus the copy's 33 ms stagger. Copies whose time is still ≤ 0 stay
						// invisible.
						double curTime = mAnimationTime + time - 33 * cnt;
						if (0 < curTime)
						{
							// Each copy repeats every 800 ms: it fades from 1 to 0.2 over 500 ms,
							// then holds 0.2. Copy 3 at 900 ms gives 801 % 800 = 1, so its opacity
							// is about 1.
							double rate = curTime % 800 / 500;

							if (rate < 1)
							{
								image.Opacity = 1 - 0.8 * rate;
							}
							else
							{
								image.Opacity = 0.2;
							}
						}
					}
				}, 0, 1559, Easing.Linear);

			mAnimName = GetType().Name + "_anim";
			anim.Commit(this, mAnimName, 16, 1559,
						Easing.Linear, (v, c) =>
						{
							mAnimationTime += 1559;
						}, () => true);
		}

		public void AbortAnimation()
		{
			if (!string.IsNullOrEmpty(mAnimName))
			{
				this.AbortAnimation(mAnimName);
				mAnimName = null;
			}
		}
	}
}

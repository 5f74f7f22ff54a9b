/*
 * Small helpers for motion and animation: a damped spring that steps a point toward a target, a
 * repeating async timer, a smoother for jittery pointer X values, a time-driven tween with
 * one-shot start and end actions, and a holder for a card's view and bounds. Each class keeps its
 * own state and they do not call one another.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Each call to Move takes one step of a spring pulled toward a target and damped by friction.
    /// </summary>
    public class Spring
    {
        public Point Point { get; set; }

        /// <summary>
        /// Position the spring actually moves; the public Point property is separate and Move does
        /// not touch it.
        /// </summary>
        Point mPoint;
        double mK;
        double mF;
        double mVx;
        double mVy;

        public Spring(double aK, double aF, double aSx, double aSy)
        {
            mK = aK;
            mF = aF;
            mPoint = new Point(aSx, aSy);
            mVx = 0;
            mVy = 0;
        }

        /// <summary>
        /// 移動
        /// </summary>
        /// <returns>The move.</returns>
        /// <param name="aCx">A cx.</param>
        /// <param name="aCy">A cy.</param>
        public Point Move(double aCx, double aCy)
        {
            // Velocity gains k times the distance to the target and loses f times itself; with k =
            // 0.1, f = 0.2 and start X 0, target 10 gives vx = 1 and X = 1, then vx = 1 + 0.9 −
            // 0.2 = 1.7 and X = 2.7.
            mVx += ((aCx - mPoint.X) * mK) - (mVx * mF);
            mVy += ((aCy - mPoint.Y) * mK) - (mVy * mF);

            // Point is a struct held in a field, so these lines change the stored position
            // directly, and the returned value is a copy.
            mPoint.X += mVx;
            mPoint.Y += mVy;

            return mPoint;
        }
    }

    public class AnimationTimer : IDisposable
    {
        public int WaitTime { get; set; }
        public event EventHandler Elapsed;
        volatile bool mIsRunning = false;
        volatile bool mBusy  = false;
        /// <summary>
        /// Each Start takes a new number, and a loop keeps running only while its own number is
        /// still the newest, so calling Start again ends the earlier loop after its current delay.
        /// </summary>
        volatile int mGeneration = 0;

        protected virtual void OnTimerElapsed()
        {
            // Skips a tick while the previous Elapsed call is still marked busy, so handlers do
            // not overlap.
            if (!mBusy) {
                mBusy = true;
                if (Elapsed != null) {
                    Elapsed(this, new EventArgs());
                }
                mBusy = false;
            }
        }

        public AnimationTimer(int aWaitTime)
        {
            WaitTime = aWaitTime;
        }

        /// <summary>
        /// The first tick fires at once, and after that one fires every WaitTime ms until Stop or
        /// Dispose clears mIsRunning, or a later Start replaces the loop. The loop only notices the
        /// change after the current delay ends.
        /// </summary>
        public async void Start()
        {
            // Busy is cleared so that a new loop is not blocked by a flag left set.
            mBusy = false;
            mIsRunning = true;
            int generation = ++mGeneration;
            while (mIsRunning && generation == mGeneration) {
                OnTimerElapsed();
                await Task.Delay(WaitTime);
            }
        }

        public void Stop()
        {
            mIsRunning = false;
        }

        #region IDisposable Support
        bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeat calls do nothing; only a disposing call stops the loop.
            if (!disposedValue) {
                if (disposing) {
                    mIsRunning = false;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }

    /// <summary>
    /// ポインター制御　移動
    /// </summary>
    public class MovePointer
    {
        const double MIN_RANGE = 1.0;

        Point mStartPoint;
        Point mBeforeMovePoint;

        public MovePointer(Point aStartPoint)
        {
            mStartPoint = aStartPoint;
            mBeforeMovePoint = new Point(-1, -1);
        }

        public Point Move(Point aMovePoint)
        {
            Point ret = aMovePoint;//たまに -NAN が入る時があるので保護処理
            // An X of exactly −1 counts as no stored point yet, so the first call just stores the
            // point and returns it unchanged.
            if (mBeforeMovePoint.X == -1) {
                mBeforeMovePoint = aMovePoint;
            }
            else {
                // Only X is smoothed: a move of under 1.0 from the stored X returns the midpoint
                // and keeps the stored point, e.g. stored 10 and new 10.6 give 10.3; a larger
                // move, say to 12, is returned as is and becomes the new stored point.
                if (Math.Abs(mBeforeMovePoint.X - aMovePoint.X) < MIN_RANGE) {
                    ret.X = (mBeforeMovePoint.X + aMovePoint.X) / 2;
                }
                else {
                    mBeforeMovePoint = aMovePoint;
                }
            }
            return ret;
        }
    }

    public class CardAnimation
    {
        enum AnimationMode
        {
            None,
            Started,
            Animate,
            Finished
        }

        Action<double> mCallback;
        double mBeginAt;
        double mFinishAt;
        double mStart;
        double mEnd;
        Easing mEasing;
        Action mStarted;
        Action mFinished;
        AnimationMode mMode;
        bool mRepeat;

        public CardAnimation(
            double beginAt,
            double finishAt,
            Action<double> callback,
            double start = 0,
            double end = 1,
            Easing easing = null,
            Action started = null,
            Action finished = null,
            bool repeat = false)
        {
            mCallback = callback;
            mBeginAt = beginAt;
            mFinishAt = finishAt;
            mStart = start;
            mEnd = end;
            mEasing = easing;
            mStarted = started;
            mFinished = finished;
            mMode = AnimationMode.None;
            mRepeat = repeat;
        }

        /// <summary>
        /// Time uses the same units as beginAt and finishAt.
        /// </summary>
        public void Animate(double time)
        {
            if (time <= mBeginAt) {
                // At or before the start time, the start action runs once per entry into this
                // state unless repeat is set. If started is given, it runs instead of the callback
                // receiving the start value.
                if (mMode != AnimationMode.Started || mRepeat) {
                    if (mStarted != null ) {
                        mStarted();
                    }
                    else if (mCallback != null) {
                        mCallback(mStart);
                    }
                    mMode = AnimationMode.Started;
                }
            }
            else if (time >= mFinishAt)
            {
                // At or after the end time, finished runs, or else the callback gets the end
                // value, once per entry unless repeat is set.
                if (mMode != AnimationMode.Finished || mRepeat) {
                    if (mFinished != null ) {
                        mFinished();
                    }
                    else if (mCallback != null) {
                        mCallback(mEnd);
                    }
                    mMode = AnimationMode.Finished;
                }
            }
            else
            {
                // Between the two times the value is eased and scaled: begin 100, finish 300,
                // start 0, end 50 with linear easing at time 200 gives x = 0.5 and 25. Passing
                // through here resets the mode, so the edge actions can fire again later.
                mMode = AnimationMode.Animate;
                var e = mEasing ?? Easing.Linear;
                var d = mFinishAt - mBeginAt;
                var x = (time - mBeginAt) / d;
                var r = e.Ease(x) * (mEnd - mStart) + mStart;
                if (mCallback != null) {
                    mCallback(r);
                }
            }
        }
    }

    /// <summary>
    /// カード表示に利用する要素の情報
    /// </summary>
    public class CardItemElement
    {
        /// <summary>
        /// 後ろに隠れているウォッチかどうか　true : 隠れている時計
        /// </summary>
        /// <value><c>true</c> if is behind watch; otherwise, <c>false</c>.</value>
        public bool IsBehindWatch { get; set; }

        /// <summary>
        /// Bounds property.
        /// </summary>
        /// <value>The bounds.</value>
        public Rectangle Bounds { get; set; } = Rectangle.Zero;

        /// <summary>
        /// 時計のビュー.
        /// </summary>
        /// <value>The view.</value>
        public View View { get; set; }
    }
}

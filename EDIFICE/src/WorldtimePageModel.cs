/*
 * Holds the world-time screen state for the connected watch: the city being edited (WTCity), the
 * city the watch last confirmed (OriginalWTCity), and a history list rebuilt from the watch's
 * stored histories. The constructor subscribes to the watch's write and update responses, and
 * Dispose must run to detach them. SendWorldtimeCity writes the edited city, and the
 * write-response handler records the result, reloads the history and raises WorldtimeCitySent.
 * LoadWorldtime starts a read whose reply resets the state and raises WorldtimeLoaded. Virtual
 * cities are matched to other cities by their time zone with summer time on, the same key the map
 * list uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    internal sealed class WorldtimePageModel :IDisposable
    {
        private static readonly int MaxHistories = 6;

        /// <summary>
        /// One history slot. Index is the slot's position in the watch's history list as built by
        /// LoadHistories. IsFavorite can be changed by callers, and WriteFavorites pushes that flag
        /// back to the watch.
        /// </summary>
        public class HistoryEntry
        {
            public readonly int Index;
            public readonly City City;
            public bool IsFavorite;
            
            public HistoryEntry(int index, City city, bool isFavorite)
            {
                this.Index = index;
                this.City = city;
                this.IsFavorite = isFavorite;
            }

            /// <summary>
            /// Builds a new entry with the same Index and IsFavorite, using src.City.Clone rather
            /// than the same City reference.
            /// </summary>
            public static HistoryEntry CreateCopy(HistoryEntry src)
            {
                return new HistoryEntry(src.Index, src.City.Clone, src.IsFavorite);
            }
        }

        /// <summary>
        /// Set from the watch by Reset, or chosen by SetWTCityNo; SendWorldtimeCity sends its
        /// number and DST setting.
        /// </summary>
        public City WTCity { get; private set; }
        /// <summary>
        /// The watch's city as of construction, a successful read, or any world-time write
        /// response, whether it succeeded or not.
        /// </summary>
        public City OriginalWTCity { get; private set; }

        private List<HistoryEntry> mHistory = new List<HistoryEntry>();
        public List<HistoryEntry>History { get { return mHistory; } }

        /// <summary>
        /// Ordered by CityNo, so GetVirtualCity's First picks the lowest-numbered match.
        /// </summary>
        private List<City>mVirtualCities;

        private readonly ConnectingWatch mWatch;

        /// <summary>
        /// ワールドタイム送信時の結果
        /// </summary>
        public delegate void WorldtimeCitySentHandler(WatchConstants.GattResult result);
        /// <summary>
        /// ワールドタイム読み込み時の結果
        /// </summary>
        public delegate void WorldtimeLoadedHandler(bool success);

        /// <summary>
        /// ワールドタイム送信時のイベント
        /// </summary>
        public event WorldtimeCitySentHandler WorldtimeCitySent;
        /// <summary>
        /// ワールドタイム読み込み時のイベント
        /// </summary>
        public event WorldtimeLoadedHandler WorldtimeLoaded = (success)=> { };

        /// <summary>
        /// 送信中かどうか
        /// </summary>
        internal bool IsSending { get; private set; }

        /// <summary>
        /// 送信結果
        /// </summary>
        internal WatchConstants.GattResult LastResult { get; private set; }

        /// <summary>
        /// ワールドタイム読み込み開始時間
        /// </summary>
        private DateTime mReadWTCityInvokedTime = DateTime.MaxValue;

        /// <summary>
        /// ワールドタイム読み込み初期化中かどうか
        /// </summary>
        public bool NeedsLoadWorldtimeWhenInitialized { get { return mWatch.EnabledReadWTCity; } }

        /// <summary>
        /// ワールドタイム都市を送信する
        /// </summary>
        public void SendWorldtimeCity()
        {
            // Cleared again only by a world-time write response or by Dispose; WTCity must be set
            // before this call.
            IsSending = true;
            mWatch.WriteWTCity(WTCity.CityNo, WTCity.DstSetting);
        }

        public WorldtimePageModel()
        {
            // メタデータを使いやすい型に変換
            mVirtualCities = 
                (from city in CityData.Instance.WTAppCityList
                 where (CityUtils.GetCityType(city.CityNo) == CityConstants.CityType.Virtual)
                 orderby city.CityNo
                 select city).ToList<City>();
            // The watch is captured once, so Dispose detaches the handlers from the same instance
            // they were attached to.
            mWatch = BLEManager.Instance.ConnectingWatch; //接続時のwatchインスタンス
            OriginalWTCity = this.mWatch.WTCity;
            // 結果取得コールバックを定義
            mWatch.OnWriteResponse += new EventHandler<WriteResponseEventArgs>(MWatch_OnUpdatedResponse);
            mWatch.OnUpdatedResponse += new EventHandler<UpdatedResponseEventArgs>(MWatch_OnUpdatedResponseForLoadWT);
            // At construction mHistory is still empty, so the favorite write in RefreshHistory
            // does nothing and only the history load has an effect.
            Reset();
        }

        public void Dispose()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method. Without this, the watch keeps calling this model.
            mWatch.OnWriteResponse -= new EventHandler<WriteResponseEventArgs>(MWatch_OnUpdatedResponse);
            mWatch.OnUpdatedResponse -= new EventHandler<UpdatedResponseEventArgs>(MWatch_OnUpdatedResponseForLoadWT);
            this.IsSending = false;
        }

        /// <summary>
        /// When cityNo equals the watch's current city, the watch's own object is used, keeping its
        /// DST setting. Any other number is looked up in CityData.
        /// </summary>
        public void SetWTCityNo(int cityNo)
        {
            // 時計上に保存されている直近都市は、時計から持ってきた方がより正確
            // 直近の都市情報は履歴としても格納されるが、時計と同期が取れていないこともあるので、
            // 必ず時計から来たデータを使う
            if (mWatch.WTCity.CityNo == cityNo) WTCity = mWatch.WTCity;
            else WTCity = CityData.Instance.GetCity((uint)cityNo);
        }

        /// <summary>
        /// 地図上に表示する都市のリストを生成
        /// </summary>
        /// <returns>出荷されている都市かつ、タイムゾーンで都市が集約される都市なので、地図上に表示される数より大幅に少ない。</returns>
        public List<CASIO_UI_Kit.CasioWorldtimeMapView.CityInfo> CreateCitiesForMapView()
        {
            var result = new List<CASIO_UI_Kit.CasioWorldtimeMapView.CityInfo>();
            var cities = from city in CityData.Instance.WTAppCityList
                         where IsMapCity(city)
                         orderby city.CityNo
                         select city;
            foreach (var item in cities)
            {
                // 地図に使われることが無いため、夏時間として作っておく
                var copy = item.Clone;
                // Only the copy is set to DST On; the time zone is read from it, while group, name
                // and position come from item.
                copy.DstSetting = CityConstants.DstSetting.On;
                var timezone = copy.CityTimeInfo.TimeZone;
                CASIO_UI_Kit.CasioWorldtimeMapView.CityInfo cityInfo = new CASIO_UI_Kit.CasioWorldtimeMapView.CityInfo()
                {
                    Group = (int)item.WTGroupNo,
                    CityNo = (int)item.CityNo,
                    CityName = item.CityName,
                    Timezone = timezone,
                    Latitude = item.Latitude,
                    Longitude = item.Longitude,
                };
                result.Add(cityInfo);
            }
            return result;
        }

        /// <summary>
        /// 地図上で表示する都市
        /// </summary>
        /// <param name="city"></param>
        /// <returns></returns>
        private static bool IsMapCity(City city)
        {
            // Noが０の都市は固定ではなくトピックで選択されている都市で場所に紐づけるのは難しい
            if (city.CityNo == 0) return false;
            // Number 0 is rejected first; of the rest, only General and Virtual cities reach the
            // map.
            return CityUtils.GetCityType(city.CityNo) == CityConstants.CityType.General
                || CityUtils.GetCityType(city.CityNo) == CityConstants.CityType.Virtual;
        }

        /// <summary>
        /// 引数に応じた仮想都市を返す
        /// </summary>
        /// <param name="city"></param>
        /// <returns></returns>
        public City GetVirtualCity(City city, bool useAlternativeCity)
        {
            // 同じタイムゾーンを持つ都市を探して、直近都市を送信する
            var copy = city.Clone;
            copy.DstSetting = CityConstants.DstSetting.On;
            var timezone = copy.CityTimeInfo.TimeZone;
            // The time zone is taken with DST forced On, matching the key built in
            // CreateCitiesForMapView.
            var first = mVirtualCities.Where(c => (c.CityTimeInfo.TimeZone == timezone));
            if (first.Count() > 0) return first.First();

            // 仮想都市が取れなかったときは、代替オプションに応じて一番上の都市を使用する
            if (useAlternativeCity) return mVirtualCities.First();
            return null;
        }

        /// <summary>
        /// Handles write responses. Responses for other GATT targets are ignored and leave
        /// IsSending set.
        /// </summary>
        private void MWatch_OnUpdatedResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target == WatchConstants.GattTarget.WT)
            {
                IsSending = false;
                LastResult = e.Result;

                if (LastResult == WatchConstants.GattResult.Success)
                {
                    // 時計側の履歴を正式上書きする
                    mWatch.UpdateWTCityHistoriesOnWrite(mWatch.WTCity.CityNo);
                }
                // 履歴更新後にOriginalWTCityを更新しないと時計との差分比較に影響するので、履歴更新の後ろまで遅らせる
                OriginalWTCity = mWatch.WTCity;
                // viewに通知する前に履歴情報を更新しておく
                LoadHistories();

                // By now IsSending is false, LastResult is set and History has been reloaded, so
                // subscribers can read them.
                WorldtimeCitySent?.Invoke(LastResult);
            }
        }

        private void Reset()
        {
            // 都市はWatchから取得しておく
            WTCity = mWatch.WTCity;
            // 履歴リフレッシュ
            RefreshHistory();
        }

        /// <summary>
        /// ワールドタイム履歴をリフレッシュする
        /// </summary>
        public void RefreshHistory()
        {
            // お気に入りを時計側に保持
            WriteFavorites();
            // 履歴情報を取得
            LoadHistories();
        }

        /// <summary>
        /// お気に入りを時計側に保持
        /// </summary>
        private void WriteFavorites()
        {
            // お気に入りが先にwatchのストレージのフルチェックに引っかからないよう
            var favorites =
                (from history in mHistory
                 where history.IsFavorite
                 orderby history.Index
                 select history);
            foreach (var favorite in favorites)
            {
                mWatch.UpdateWTCityHistoriesOnFavorite(favorite.City.CityNo, favorite.IsFavorite);
            }
            // お気に入りでない場合はIndexが大きい順から
            var nonFavorites =
                (from history in mHistory
                 where !history.IsFavorite
                 orderby history.Index descending
                 select history);
            foreach (var nonFavorite in nonFavorites)
            {
                mWatch.UpdateWTCityHistoriesOnFavorite(nonFavorite.City.CityNo, nonFavorite.IsFavorite);
            }
        }

        /// <summary>
        /// History returns this same list, so callers holding it see its contents replaced. Each
        /// entry's Index is its position i, and its City comes from CityData by number.
        /// </summary>
        private void LoadHistories()
        {
            var histories = mWatch.WTCityHistories;
            mHistory.Clear();
            for (int i = 0; i < histories.Count; ++i)
            {
                var h = histories[i];

                var city = CityData.Instance.GetCity(h.CityNo);

                mHistory.Add(new HistoryEntry(i, city, h.Favorite));
            }
        }

        /// <summary>
        /// ワールドタイム都市を読み込む
        /// </summary>
        public void LoadWorldtime()
        {
            // When the watch does not enable the read, nothing is sent and no WorldtimeLoaded
            // event comes from this call.
            if (NeedsLoadWorldtimeWhenInitialized)
            {
                // Taken before the read so the elapsed time includes the whole round trip. It is
                // never set back to MaxValue, so a later reply is measured from this earlier
                // request.
                mReadWTCityInvokedTime = DateTime.Now;
                mWatch.ReadWTCity();
            }
        }

        /// <summary>
        /// ワールドタイム都市を読み込んだ時のアクション
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MWatch_OnUpdatedResponseForLoadWT(object sender, UpdatedResponseEventArgs e)
        {            
            if (e.Target == WatchConstants.GattTarget.WT)
            {
                if (e.Result == WatchConstants.GattResult.Success)
                {
                    // Reset then takes WTCity from the watch and writes the current favorite flags
                    // before reloading the history.
                    OriginalWTCity = mWatch.WTCity;
                    Reset();
                    var ellapsed = (DateTime.Now - mReadWTCityInvokedTime);
                    // Keeps the "loaded" notification at least 2000 ms after ReadWTCity was
                    // issued. For example, a reply after 600 ms waits another 1400 ms, and a reply
                    // after 2500 ms gives a negative delay and notifies at once. The timer is set
                    // only in LoadWorldtime, so if no read was started, the notification is
                    // immediate.
                    var delay = (mReadWTCityInvokedTime == DateTime.MaxValue) ? 0 : (int)(2000.0 - ellapsed.TotalMilliseconds);
                    if (delay > 0)
                    {
                        // The wait runs on the thread pool and the event is raised on the main
                        // thread. The immediate path below raises it on the thread that delivered
                        // the response.
                        Task.Run(async () => {
                            await Task.Delay(delay);
                            Device.BeginInvokeOnMainThread(()=> {
                                WorldtimeLoaded(true);
                            });
                        });
                    }
                    else WorldtimeLoaded(true);
                }
                else WorldtimeLoaded(false);
            }
        }
    }
}

/*
 * Registers the app's persisted Realm object classes in RealmSchema's default type list. Realms
 * opened without an explicit schema then include these classes. Because of that, Initialize has to
 * run before any such realm is opened.
 */
using Realms.Schema;
using System;
using System.Runtime.CompilerServices;
using CASIO_Lib.Internal;

class RealmModuleInitializer
{
    public static void Initialize()
    {
        // The list mixes AppSettings classes with WatchRealmObject from CASIO_Lib.Internal; a new
        // persisted class must be added here to join the default schema.
        RealmSchema.AddDefaultTypes(new Type[]
                                {
                                    typeof(EDIFICE.AppSettings.RealmFlag),
                                    typeof(EDIFICE.AppSettings.RealmInt),
                                    typeof(EDIFICE.AppSettings.RealmDate),
                                    typeof(EDIFICE.AppSettings.OneYearCommentForThai),
                                    typeof(EDIFICE.AppSettings.WatchInfo),
                                    typeof(EDIFICE.AppSettings.DAHistory),
                                    typeof(EDIFICE.AppSettings.StopwatchLogRealmObject),
                                    typeof(WatchRealmObject),
                                });    }
}

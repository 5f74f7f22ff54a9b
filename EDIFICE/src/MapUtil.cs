/*
 * Formats signed decimal degrees as degree–minute–second text, with a hemisphere letter chosen by
 * sign: N/S for latitude and E/W for longitude. Exactly zero returns "0°0′0″" with no letter. Both
 * methods follow the same steps.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    public class MapUtil
    {
        /// <summary>
        /// Splits off whole degrees, turns the fraction into minutes, and rounds seconds to one
        /// decimal; "#0.#" prints the tenth only when it is non-zero. For example, 35.6895 gives
        /// 35°, then 41.37′, so 41′ and 22.2″, which prints as "N35°41′22.2″".
        /// </summary>
        public static string Latitude2String( double aValue )
        {
            if( aValue == 0 )
            {
                return "0°0′0″";
            }

            if( aValue > 0 )
            {
                double fdegree = Math.Truncate( aValue );
                double fminute = ( aValue - fdegree ) * 60;

                double _minute = Math.Truncate( fminute );
                double _second = Math.Round( ( fminute - _minute ) * 60, 1 );
                // Rounding can produce 60.0 seconds, so it carries into minutes and then degrees.
                // For example, 10.99999 gives 59′ 59.964″, which rounds to 60 and ends as
                // "N11°0′0″".
                if( _second >= 60 ) { _second = 0; _minute++; }
                if( _minute >= 60 ) { _minute = 0; fdegree++; }

                return string.Format( "N{0}°{1:#0}′{2:#0.#}″", fdegree, _minute, _second );
            }
            else
            {
                // Truncate moves toward zero, so for -35.6895 fdegree is -35 and fdegree - aValue
                // gives a positive 41.37 minutes. A carry decrements the negative degree, and the
                // sign is dropped when printed after "S".
                double fdegree = Math.Truncate( aValue );
                double fminute = ( fdegree - aValue ) * 60;

                double _minute = Math.Truncate( fminute );
                double _second = Math.Round( ( fminute - _minute ) * 60, 1 );
                if( _second >= 60 ) { _second = 0; _minute++; }
                if( _minute >= 60 ) { _minute = 0; fdegree--; }

                return string.Format( "S{0}°{1:#0}′{2:#0.#}″", -fdegree, _minute, _second );
            }
        }
        /// <summary>
        /// Same conversion as Latitude2String, with E for positive and W for negative values;
        /// neither method checks the input range.
        /// </summary>
        public static string Longitude2String( double aValue )
        {
            if( aValue == 0 )
            {
                return "0°0′0″";
            }

            if( aValue > 0 )
            {
                double fdegree = Math.Truncate( aValue );
                double fminute = ( aValue - fdegree ) * 60;

                double _minute = Math.Truncate( fminute );
                double _second = Math.Round( ( fminute - _minute ) * 60, 1 );
                if( _second >= 60 ) { _second = 0; _minute++; }
                if( _minute >= 60 ) { _minute = 0; fdegree++; }

                return string.Format( "E{0}°{1:#0}′{2:#0.#}″", fdegree, _minute, _second );
            }
            else
            {
                double fdegree = Math.Truncate( aValue );
                double fminute = ( fdegree - aValue ) * 60;

                double _minute = Math.Truncate( fminute );
                double _second = Math.Round( ( fminute - _minute ) * 60, 1 );
                if( _second >= 60 ) { _second = 0; _minute++; }
                if( _minute >= 60 ) { _minute = 0; fdegree--; }

                return string.Format( "W{0}°{1:#0}′{2:#0.#}″", -fdegree, _minute, _second );
            }
        }

    }
}

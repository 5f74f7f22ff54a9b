/*
 * Callback through which a music picker hands back the chosen items as strings.
 */
using System.Collections.Generic;

namespace EDIFICE
{
    public interface ICasioMusicPicker
    {
        void OnMusicPicked(List<string> aItem);
    }
}

// Stand-in for the GAF runtime's plain movie clip (GAF.Core.GAFMovieClip).
using GAF.Objects;
using GAFInternal.Core;

namespace GAF.Core
{
    public class GAFMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
    {
    }
}

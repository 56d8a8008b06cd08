using UnityEngine;

namespace FullSerializer.Internal.DirectConverters
{
    public partial class StyleConverter : ConverterBase<GUIStyle>
    {
    }
}

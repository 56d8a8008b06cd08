/*
 * Resizes grid cells once, at Start, so the fixed column or row count exactly fills the panel's
 * width or height after spacing and padding. The other side is scaled to keep the preset cell
 * aspect ratio, and a Flexible constraint leaves cellSize unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(GridLayoutGroup))]
public class AutoExpandGridLayoutGroup : MonoBehaviour
{
    GridLayoutGroup gridLayoutGroup;

    void Start()
    {
        gridLayoutGroup = GetComponent<GridLayoutGroup>();

        if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            RectTransform panelLobbyRect = gameObject.GetComponent<RectTransform>();
            // Example: width 1000, 3 columns, spacing 10 and padding 20 on each side gives (1000 -
            // 20 - 40) / 3 = 313.33.
            float cellWidth = (panelLobbyRect.rect.width
                - gridLayoutGroup.spacing.x * (gridLayoutGroup.constraintCount - 1)
                - gridLayoutGroup.padding.left - gridLayoutGroup.padding.right) / (float)gridLayoutGroup.constraintCount;
            // Scales by the preset cell's ratio, so a 100x150 cell becomes 313.33x470.
            float cellHeight = (cellWidth / gridLayoutGroup.cellSize.x) * gridLayoutGroup.cellSize.y;

            gridLayoutGroup.cellSize = new Vector2(cellWidth, cellHeight);
        }
        else if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            RectTransform panelLobbyRect = gameObject.GetComponent<RectTransform>();
            float cellHeight = (panelLobbyRect.rect.height
                - gridLayoutGroup.spacing.y * (gridLayoutGroup.constraintCount - 1)
                - gridLayoutGroup.padding.top - gridLayoutGroup.padding.bottom) / (float)gridLayoutGroup.constraintCount;
            // Same ratio scaling, driven by the computed height instead.
            float cellWidth = (cellHeight / gridLayoutGroup.cellSize.y) * gridLayoutGroup.cellSize.x;

            gridLayoutGroup.cellSize = new Vector2(cellWidth, cellHeight);
        }
    }
}

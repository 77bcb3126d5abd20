/*
 * Builds a flat, row-major grid of waypoints from the child rows and columns, renames them, and
 * sets their z so they sort by depth. GetPosition then turns a row and column into a world
 * position. ApplyThem runs on initialize, and it can also be run from the inspector context menu.
 */
using UnityEngine;

public class BoardSystem : ManagedGameObject
{
    public bool initialized { get; set; } = false;

    private Transform m_transform;

    public WaypointController[] m_waypoints;
    public int rowLength { get; private set; }
    public int columnLength { get; private set; }

    [ContextMenu("Apply Children")]
    public void ApplyThem()
    {
        var rows = GetComponentsInChildren<RowController>();
        // When there are no rows, it returns before any field changes, so the earlier sizes and
        // array stay as they were.
        if (rows == null || rows.Length == 0) return;

        rowLength = rows.Length;
        // The column count comes from the first row only, so every row is expected to hold the
        // same number of waypoints.
        columnLength = rows[0].GetComponentsInChildren<WaypointController>().Length;

        m_waypoints = new WaypointController[rows.Length * columnLength];
        for (int x = 0; x < rows.Length; x++)
        {
            var row = rows[x];
            row.name = $"Row{x}";

            var waypoints = row.GetComponentsInChildren<WaypointController>();
            for (int y = 0; y < waypoints.Length; y++)
            {
                var waypoint = waypoints[y];
                waypoint.name = $"Waypoint_{x}_{y}";

                var localPosition = waypoint.transform.localPosition;
                // -0.001f keeps waypoints of the same row from sharing one z-order.
                localPosition.z = -x + -0.001f * y;
                waypoint.transform.localPosition = localPosition;

                // In row-major order with 5 columns, row 2, column 3 is stored at index 2*5+3 =
                // 13. That waypoint's z is -2.003.
                m_waypoints[x * columnLength + y] = waypoint;
            }
        }
    }

    void Awake()
    {
        m_transform = transform;
    }

    public override void OnInitialize()
    {
        ApplyThem();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {

    }

    public override void OnDisabled()
    {

    }

    public Vector3 GetPosition(int rowNumber, int columnNumber)
    {
        // This uses the same row-major formula with no bounds check, so a column number of
        // columnLength or more reads into the next row.
        return m_waypoints[rowNumber * columnLength + columnNumber].transform.position;
    }
}

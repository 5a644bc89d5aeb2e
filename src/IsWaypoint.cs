/*
 * Claims a free idle waypoint for this NPC. All objects tagged Waypoint are shuffled, and the
 * first unoccupied one that names this NPC's uniqueName as owner or shares its faction is marked
 * occupied and stored. Failure means no free match was found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class IsWaypoint : Conditional
{


    private IdleWaypointNPC waypointNPC;

    public SharedTransform waypoint;

    override public void OnAwake()
    {
        waypointNPC = transform.GetComponent<IdleWaypointNPC>();
    }


    override public TaskStatus OnUpdate()
    {
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        // Shuffling spreads NPCs across equally valid waypoints. Because the first match wins, an
        // owned waypoint is not preferred over a faction waypoint that comes earlier.
        Shuffle(waypoints);


        foreach (var currWaypoint in waypoints)
        {
            IdleWaypoint foundWaypoint = currWaypoint.GetComponent<IdleWaypoint>();

            if (foundWaypoint.occupied)
            {
                continue;
            }

            if(waypointNPC.uniqueName == foundWaypoint.uniqueOwner)
            {
                foundWaypoint.occupied = true;
                waypoint.Value = foundWaypoint.transform;
                return TaskStatus.Success; //found
            }

            if (waypointNPC.faction == foundWaypoint.faction)
            {
                foundWaypoint.occupied = true;
                waypoint.Value = foundWaypoint.transform;
                return TaskStatus.Success; //found
            }



}

    return TaskStatus.Failure; //not found



    }

    private void Shuffle(GameObject[] items)
    {
        for(int i = 0; i < items.Length ; i ++)
            {
            GameObject temp = items[i];
            // Each swap partner is drawn from i up to the end, because Random.Range with int
            // bounds excludes the upper bound; this gives a Fisher-Yates shuffle.
            int randIndex = Random.Range(i, items.Length);
            items[i] = items[randIndex];
            items[randIndex] = temp;

        }
    }
}

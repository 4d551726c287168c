/*
 * Ranks the rooms a mover can go to next by how each relates to paths starting at the player's
 * room. getRoomsToMove enumerates every path from the player's room that visits no room twice,
 * using getAllPathsFrom. It then scores the given room and each of its open linked rooms with
 * getRoomQuality, stores that score on each room's RoomScript and orders the rooms with
 * getRoomsRank. makeDecision then takes the first entry. A score is a list of PathQuality entries
 * ordered by fewest closed links, then by fewest steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class DragonAI
{
    public System.Collections.ArrayList getRoomsToMove(GameObject rd)
    {
        // Requires a GameObject tagged Player whose PlayerScript has its Room set; every path is
        // rooted there.
        GameObject playerRoom = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().Room;
        var paths = getAllPathsFrom(playerRoom);
     
        var tempRooms = new System.Collections.ArrayList();

        //calculate the quality of every possible room
        rd.GetComponent<RoomScript>().setPathQuality(getRoomQuality(rd, paths, rd));
        tempRooms.Add(rd);
        // Candidates are the given room plus each of its open linked rooms. Scores are stored
        // first, and getRoomsRank then compares the rooms through RoomScript.isBetter.
        foreach (LinkedRoom linkedRoom in rd.GetComponent<RoomScript>().getAllOpenLinkedRoom())
        {
            linkedRoom.Room.GetComponent<RoomScript>().setPathQuality(getRoomQuality(linkedRoom.Room, paths, rd));
            tempRooms.Add(linkedRoom.Room);
        }
        var roomsRankList = getRoomsRank(tempRooms);
        
        
       
        return roomsRankList;
    }

    public GameObject makeDecision(ArrayList RoomsToMove)
    {
        foreach(GameObject a in RoomsToMove)
        {
            Debug.Log(a.name + "   name of room  ");
        }

      // Logs each candidate, then takes index 0 of the ranked list; an empty list throws an index
      // error here.
      return (GameObject) RoomsToMove.ToArray()[0];
    }

    /// <summary>
    /// Calculates all possible paths that are available from the starting point.
    /// </summary>
    private ArrayList getAllPathsFrom(GameObject startRoom)
    {
        // Depth-first search with an explicit stack: each pushed StackRoom is a branch point whose
        // room still has linked rooms left to try.
        Stack<StackRoom> stackrooms = new Stack<StackRoom>();
        var paths = new ArrayList();

        GameObject pointerRoom = startRoom;
        Path path = new Path();
        if (paths.Count == 0)
        {
            StackRoom recentSR = null;
            findPath(recentSR, path, pointerRoom, stackrooms, paths);

        }
        StackRoom recentSR2;
        while (stackrooms.Count > 0)
        {

            recentSR2 = stackrooms.Pop();
            // Backtracks by removing rooms from the end of the path until the popped branch room
            // is reached. That room is also removed and becomes pointerRoom, so findPath re-adds
            // it and continues from it. Example: with path P,A,B and A popped, B and then A are
            // removed and the search resumes from A.
            for (int i = path.getRooms().Count - 1; i >= 0; i--)
            {
                if ((GameObject)path.getRooms().ToArray()[i] == recentSR2.getRoom())
                {
                    pointerRoom = recentSR2.getRoom();
                    path.removeRoom((GameObject)path.getRooms().ToArray()[i]);

                    break;
                }

                else
                {

                    path.removeRoom((GameObject)path.getRooms().ToArray()[i]);
                    

                }
            }

            // Passing the popped StackRoom lets getStackRoom reuse it for the resumed room rather
            // than creating a new one.
            findPath(recentSR2, path, pointerRoom, stackrooms, paths);
        }

        return paths;
    }

    /// <summary>
    /// Extends the path one room at a time, moving from each room to the first linked room it is
    /// offered that is not already on the path. It records a copy of the path once it can go no
    /// further.
    /// </summary>
    private static void findPath(StackRoom recentSR, Path path, GameObject pointerRoom, Stack<StackRoom> stackrooms, ArrayList paths)
    {
        while (true)
        {
            // Reached when the previous room offered no choice leading off the path: pointerRoom
            // was left unchanged and was just added, so the path is complete.
            if (path.getRooms().Contains(pointerRoom))
            {
                break;
            }
            path.addRoom(pointerRoom);
            StackRoom sr = getStackRoom(recentSR, pointerRoom);
            while (sr.isChoice())
            {
                LinkedRoom link = sr.getChoice();
                if (!path.getRooms().Contains(link.Room))
                {
                    pointerRoom = link.Room;
                    if (sr.isChoice())
                    {
                        // With one choice left, the branch point is pushed only if the room
                        // returned by peek is not already on the path, so branch points with
                        // nothing new to offer are not revisited.
                        if (sr.getChoices().Count == 1)
                        {
                            if (!path.getRooms().Contains(sr.peek()))
                            {
                                stackrooms.Push(sr);
                            }
                        }
                        else
                        {
                            stackrooms.Push(sr);
                        }

                    }
                    break;
                }

            }
        }
        // A copy is stored because the caller keeps trimming and extending the same path object
        // after this returns.
        paths.Add(path.clone());
    }

    private static StackRoom getStackRoom(StackRoom recentSR, GameObject pointerRoom)
    {
        // Any room other than the one just resumed gets a new StackRoom.
        if (recentSR == null || recentSR.getRoom() != pointerRoom)
        {
            return new StackRoom(pointerRoom);
        }
        return recentSR;
    }

    private static ArrayList getRoomsRank(ArrayList allRooms)
    {



        // Bubble sort. In each pass, a room moves one place right past its neighbour whenever
        // isBetter returns true for it against that neighbour. The pass range shrinks from the
        // end, and the loop stops early after a pass with no move; with fewer than two rooms no
        // pass runs.
        for (int i = allRooms.Count - 2; i >= 0; i--)
        {
            bool change = false;
            for (int j = 0; j <= i; j++)
            {

                GameObject obj1 = (GameObject)allRooms.ToArray()[j];
                GameObject obj2 = (GameObject)allRooms.ToArray()[j + 1];

                if (obj1.GetComponent<RoomScript>().isBetter(obj2))
                {
                    change = true;
                    allRooms.Remove(obj1);
                    // After Remove, obj2 sits at index j, so inserting at its index plus one swaps
                    // the two rooms.
                    allRooms.Insert(allRooms.IndexOf(obj2) + 1, obj1);
                }
            }
            if (!change)
            {
                break;
            }

        }
        return allRooms;
    }

    private static ArrayList getRoomQuality(GameObject room, ArrayList paths, GameObject rd)
    {
        // Only paths that pass through both the scored room and rd count toward its score.
        ArrayList containsPath = new ArrayList();
        foreach (Path p in paths)
        {
            if (p.getRooms().Contains(room) && p.getRooms().Contains(rd))
            {
                containsPath.Add(p);
            }
        }

        //gruppiere paths danach , wie sie sich verzweigen , also die ersten j elemente gleich und j+1 ungleich
        SortedList temp = new SortedList();
        foreach (Path path in containsPath) //starthpoint is still the playerroom 
        {
            

            // The key is the scored room's index on this path, i.e. its step count from the
            // player's room. SortedList keeps the groups in ascending step order.
            if (temp.ContainsKey(path.getRooms().IndexOf(room)))
            {
                ((ArrayList)temp[path.getRooms().IndexOf(room)]).Add(path);
                
            }
            else
            {
                ArrayList tempElements = new ArrayList();
                tempElements.Add(path);
                temp.Add(path.getRooms().IndexOf(room), tempElements);
            }

        }
        containsPath.Clear();
        foreach (ArrayList list in temp.GetValueList())
        {
           
                // Within a group, later paths whose rooms before the scored room match path i are
                // dropped, leaving one path per distinct route to the room. Removing only entries
                // after i keeps index i valid. Example: P,A,R,B and P,A,R,C with room R share the
                // prefix P,A, so only the first is kept.
                for (int i = 0; i < list.Count; i++)
                {
                    var sameUpTo = new ArrayList();
                    for (int j = i + 1; j < list.Count; j++)
                    {
                        if (((Path)list.ToArray()[i]).sameUpTo(room, (Path)list.ToArray()[j]))
                        {
                            sameUpTo.Add((Path)list.ToArray()[j]);

                        }
                    }
                    foreach (Path p in sameUpTo)
                    {
                        list.Remove(p);

                    }
                    containsPath.Add((Path)list.ToArray()[i]);                   
                }
        }
           

        
        


        //Only show the best paths for a specific quality cluster (containsPath = all clusters)


        ArrayList roomQuali = new ArrayList();
        foreach(Path p in containsPath)
        {
            roomQuali.Add(getPathQuality(p,room));
        }
        roomQuali = rankPathQualities(roomQuali);
       

        return roomQuali;
    }



    private static PathQuality getPathQuality(Path p,GameObject room)
    {
        PathQuality pq = new PathQuality();
        pq.setPath(p);
        // Counts the steps before the room whose link is not open. The path length is the room's
        // index, so the player's room itself scores 0 steps.
        pq.setClosedDoors(p.totalClosedDoorsToRoom(room));
        pq.setPathLength(p.getRooms().IndexOf(room));
        return pq;
    }


    private static ArrayList rankPathQualities(ArrayList pathQs)
    {
        SortedList temp = new SortedList();
        ArrayList result = new ArrayList();

        foreach (PathQuality pq in pathQs)
        {
            if (temp.ContainsKey(pq.getClosedDoors()))
            {
                ((ArrayList)temp[pq.getClosedDoors()]).Add(pq);
            }
            else
            {
                ArrayList temp1 = new ArrayList();
                temp1.Add(pq);
                temp.Add(pq.getClosedDoors(), temp1);

            }
       
        }
        // Limits by distinct closed-link counts, not by entries. For example, counts 0,1,2,3,4,6
        // keep every path in groups 0 to 4 and drop group 6.
        int keepOnlyFirstX = 5;
        ArrayList transform = new ArrayList();
        foreach (var i in temp.GetKeyList())
        {
            transform.Add(i);
        }
        // The keys are ints, so ascending order puts the fewest closed links first.
        transform.Sort();
      
        if (transform.Count > keepOnlyFirstX)
        {
            transform.RemoveRange(keepOnlyFirstX, transform.Count - keepOnlyFirstX);
        }





        foreach (int i in transform)
        {
            var temp2 = sortByPathLength(i, temp);
            foreach (PathQuality p in temp2)
            {
                result.Add(p);
            }

        }


        return result;
    }

    /// <summary>
    /// Takes one closed-link group and returns its entries by ascending path length; entries of
    /// equal length keep their input order.
    /// </summary>
    private static ArrayList sortByPathLength(Int32 closedDoors, SortedList temp)
    {
        ArrayList result = new ArrayList();
        SortedList temp2 = new SortedList();
        foreach (PathQuality pq in (ArrayList)temp[closedDoors])
        {
            if (temp2.ContainsKey(pq.getPathLength()))
            {
                ((ArrayList)temp2[pq.getPathLength()]).Add(pq);
            }
            else
            {
                ArrayList temp1 = new ArrayList();
                temp1.Add(pq);
                temp2.Add(pq.getPathLength(), temp1);
            }
        }
        ArrayList transform = new ArrayList();
        foreach (var i in temp2.GetKeyList())
        {
            transform.Add(i);
        }
        transform.Sort();


        foreach (var i in transform)
        {
            foreach (PathQuality p in (ArrayList)temp2[i])
            {
                result.Add(p);
            }

        }

        return result;

    }






}

/*
 * Models board cells and the 2x2 pieces built from them. A Platform holds one cell's color plus
 * occupied and boom flags, and a Cluster owns a fixed 2x2 grid of Platforms, with 0 written to
 * cells left unfilled. Roll picks how many cells to fill from the difficulty level and calls the
 * matching Generate method. getPiece draws each color from a range that widens with difficulty.
 * PEquals copies contents between existing objects rather than sharing references.
 */
using UnityEngine;

public class Platform {
    public bool occupied;
    public int color;
    public bool markedForBoom;
    public Platform()
    {
        occupied = false;
        color = 0;
        markedForBoom = false;
    }
    /// <summary>
    /// Copies field values into this existing cell, so later changes to rhs do not show here; rhs
    /// must not be null.
    /// </summary>
    public void PEquals(Platform rhs)
    {
        color = rhs.color;
        occupied = rhs.occupied;
        markedForBoom = rhs.markedForBoom;
    }
}
public class Cluster {
    public Platform[][] piece;
    /// <summary>
    /// Counts the cells given a nonzero color by the last Generate call, from 1 to 4.
    /// </summary>
    public int clusterSize;

    public Cluster() //just initializes a 2x2 square
    {
        this.piece = new Platform[2][];
        piece[0] = new Platform[2];
        piece[1] = new Platform[2];
        piece[0][0] = new Platform();
        piece[0][1] = new Platform();
        piece[1][0] = new Platform();
        piece[1][1] = new Platform();


    }
    /// <summary>
    /// Copies cell contents into this cluster's own four Platforms, created by the constructor, so
    /// both clusters stay independent after the call.
    /// </summary>
    public void PEquals(Cluster rhs)
    {
        piece[0][0].PEquals(rhs.piece[0][0]);
        piece[0][1].PEquals(rhs.piece[0][1]);
        piece[1][0].PEquals(rhs.piece[1][0]);
        piece[1][1].PEquals(rhs.piece[1][1]);
        clusterSize = rhs.clusterSize;
    }
    /// <summary>
    /// Only the [0][0] cell gets a color; Generate methods change color and clusterSize, leaving
    /// occupied and markedForBoom as they were.
    /// </summary>
    public void Generate1(int pdif)
    {
        this.piece[0][0].color = this.getPiece(pdif, true);
        this.piece[0][1].color = 0;
        this.piece[1][0].color = 0;
        this.piece[1][1].color = 0;
        clusterSize = 1;

    }
    public void Generate2(int pdif)
    {
        // Integer Random.Range excludes its maximum, so x is 0 to 3: a pair sharing the first
        // index, a pair sharing the second, the main diagonal, or the other diagonal.
        int x= Random.Range(0, 4);
        switch (x)
        {
            case 0:
                this.piece[0][0].color = this.getPiece(pdif, true);
                this.piece[0][1].color = this.getPiece(pdif, true);
                this.piece[1][0].color = 0;
                this.piece[1][1].color = 0;
                break;
            case 1:
                this.piece[0][0].color = this.getPiece(pdif, true);
                this.piece[0][1].color = 0;
                this.piece[1][0].color = this.getPiece(pdif, true);
                this.piece[1][1].color = 0;
                break;
            case 2:
                this.piece[0][0].color = this.getPiece(pdif, true);
                this.piece[1][0].color = 0;
                this.piece[0][1].color = 0;
                this.piece[1][1].color = this.getPiece(pdif, true);
                break;
            case 3:
                this.piece[0][0].color = 0;
                this.piece[1][0].color = this.getPiece(pdif, true);
                this.piece[0][1].color = this.getPiece(pdif, true);
                this.piece[1][1].color = 0;
                break;
            default:
                this.piece[0][0].color = 0;
                this.piece[0][1].color = 0;
                this.piece[1][0].color = 0;
                this.piece[1][1].color = this.getPiece(pdif, true);
                break;
        }
        clusterSize = 2;
    }
    public void Generate3(int pdif)
    {
        int emptySlot = Random.Range(0, 4); //determines which piece will be null
        // All four cells are colored first, then the slot picked above is reset to 0, leaving
        // exactly three colored cells.
        this.piece[0][0].color = this.getPiece(pdif, true);
        this.piece[1][0].color = this.getPiece(pdif, true);
        this.piece[0][1].color = this.getPiece(pdif, true);
        this.piece[1][1].color = this.getPiece(pdif, true);
        if (emptySlot == 0)
        {
            this.piece[0][0].color = 0;
        }
        else if (emptySlot == 1)
        {
            this.piece[1][0].color = 0;
        }
        else if (emptySlot == 2)
        {
            this.piece[0][1].color = 0;
        } 
        else if (emptySlot == 3)
        {
            this.piece[1][1].color = 0;
        }
        clusterSize = 3;

    }
    public void Generate4(int pdif)
    {
        this.piece[0][0].color = this.getPiece(pdif, true);
        this.piece[1][0].color = this.getPiece(pdif, true);
        this.piece[0][1].color = this.getPiece(pdif, true);
        this.piece[1][1].color = this.getPiece(pdif, true);
        clusterSize = 4;
    }
    public void Roll(int pdif)
    {

        int roll;
        // Negative levels and levels above 10 fall to the default branch.
        switch (pdif)
        {
            case 0:
                this.Generate1(pdif);
                break;
            case 1:
            case 2: 
                // Yields 1 or 2, giving single and pair pieces even odds.
                roll = Random.Range(1, 3);
                if (roll == 1)
                {
                    this.Generate1(pdif);

                }
                else
                {
                    this.Generate2(pdif);
                }
                break;
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                // Six outcomes: 0 to 2 give a single (50%), 3 and 4 a pair (33%), 5 a triple
                // (17%).
                roll = Random.Range(0, 6);
                if (roll <= 2)
                {
                    this.Generate1(pdif);
                }
                else if (roll < 5)
                {
                    this.Generate2(pdif);
                }
                else if (roll == 5)
                {
                    this.Generate3(pdif);
                }

                break;
            case 8:
            case 9:
            case 10:
                // Ten outcomes split 20% single, 50% pair, 20% triple and 10% full square.
                roll = Random.Range(0, 10);
                if (roll < 2)
                {
                    this.Generate1(pdif);
                }
                else if (roll < 7)
                {
                    this.Generate2(pdif);
                }
                else if (roll < 9)
                {
                    this.Generate3(pdif);
                }
                else if (roll == 9)
                {
                    this.Generate4(pdif);
                }
                break;
            default: //anything past level 10 is just raised difficulty on the top end for colors
                // Same ten outcomes as levels 8 to 10 but shifted toward triples: 20%, 40%, 30%,
                // 10%.
                roll = Random.Range(0, 10);
                if (roll < 2)
                {
                    this.Generate1(pdif);
                }
                else if (roll < 6)
                {
                    this.Generate2(pdif);
                }
                else if (roll < 9)
                {
                    this.Generate3(pdif);
                }
                else if (roll == 9)
                {
                    this.Generate4(pdif);
                }
                break;
        }
    }
    /// <summary>
    /// Maps the level to a color count, e.g. level 4 gives 4; with forcePiece the draw runs from 1
    /// to that count, so it never returns 0, otherwise 0 can also come out.
    /// </summary>
    public int getPiece(int diflevel, bool forcePiece)
    {
        int possibleColors = 1;
        switch (diflevel)
        {
            case 0:
                possibleColors = 1;
                break;
            case 1: //only two colors to start
                possibleColors = 2;
                break;
            case 2: //three colors starting at level two til end of loop & then some more colors at top end
                possibleColors = 3;
                break;
            case 3:
                possibleColors = 3;
                break;
		    case 4:
                possibleColors = 4;
                break;
		    case 5:
                possibleColors = 5;
                break;
		    case 6:
			    possibleColors = 5;
			break;
		    case 7:
                possibleColors = 6;
                break;
		    case 8:
                possibleColors = 7;
                break;
		    case 9:
			    possibleColors = 8;
			break;
            // Levels above 9 and negative levels cap at 8 colors.
            default:
                possibleColors = 8;
                break;
        }
        if (forcePiece)
            return Random.Range(1, possibleColors + 1);
        return Random.Range(0, possibleColors + 1);
    }
}

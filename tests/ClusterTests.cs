/*
 * Checks Cluster's random pieces by drawing many times and asserting on what comes back. The tests
 * cover five things: a piece's size counts its coloured cells, PEquals copies values, each level
 * allows certain sizes, getPiece returns certain colours, and Generate3 leaves its gap in certain
 * places. The draw counts are large so that every allowed outcome is all but sure to appear. The
 * assertions hold by sampling, not by exact enumeration.
 */
using System.Collections.Generic;
using Xunit;

public class ClusterTests {
    /// <summary>
    /// A colour of 0 marks an empty cell, and every other value counts toward the piece's size.
    /// </summary>
    static int Coloured(Cluster cluster) {
        int count = 0;
        foreach (Platform[] row in cluster.piece) {
            foreach (Platform cell in row) {
                if (cell.color != 0) count++;
            }
        }
        return count;
    }

    [Fact]
    public void RollGivesAPieceWhoseSizeMatchesItsColours() {
        Cluster cluster = new Cluster();
        for (int roll = 0; roll < 200; roll++) {
            cluster.Roll(4);
            Assert.Equal(cluster.clusterSize, Coloured(cluster));
            foreach (Platform[] row in cluster.piece) {
                foreach (Platform cell in row) Assert.InRange(cell.color, 0, 4);
            }
        }
    }

    [Fact]
    public void PEqualsCopiesValuesNotReferences() {
        // The source is changed after the copy, so the asserts pass only if PEquals copied the
        // field values rather than sharing the object.
        Platform cell = new Platform();
        cell.color = 3;
        cell.occupied = true;
        cell.markedForBoom = true;
        Platform cellCopy = new Platform();
        cellCopy.PEquals(cell);
        cell.color = 5;
        cell.occupied = false;
        Assert.Equal(3, cellCopy.color);
        Assert.True(cellCopy.occupied && cellCopy.markedForBoom);

        // The same holds for a cluster: regenerating the source as a one-cell piece must leave the
        // copy's four colours and its size of 4 untouched.
        Cluster cluster = new Cluster();
        cluster.Generate4(8);
        int[] colours = { cluster.piece[0][0].color, cluster.piece[0][1].color, cluster.piece[1][0].color, cluster.piece[1][1].color };
        Cluster clusterCopy = new Cluster();
        clusterCopy.PEquals(cluster);
        cluster.Generate1(0);
        Assert.Equal(colours, new[] { clusterCopy.piece[0][0].color, clusterCopy.piece[0][1].color, clusterCopy.piece[1][0].color, clusterCopy.piece[1][1].color });
        Assert.Equal(4, clusterCopy.clusterSize);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 2)]
    [InlineData(7, 3)]
    [InlineData(10, 4)]
    [InlineData(11, 4)]
    public void RollSizesFollowTheLevelBand(int level, int largest) {
        Cluster cluster = new Cluster();
        HashSet<int> sizes = new HashSet<int>();
        for (int roll = 0; roll < 2000; roll++) {
            cluster.Roll(level);
            sizes.Add(cluster.clusterSize);
        }
        // Every size from 1 to largest must appear and the set must hold nothing else; for level 7
        // that means exactly {1, 2, 3}.
        for (int size = 1; size <= largest; size++) Assert.Contains(size, sizes);
        Assert.Equal(largest, sizes.Count);
    }

    [Theory]
    [InlineData(4, 4)]
    [InlineData(9, 8)]
    [InlineData(12, 8)]
    public void GetPieceColoursFollowTheLevel(int level, int colours) {
        Cluster cluster = new Cluster();
        HashSet<int> forced = new HashSet<int>();
        HashSet<int> free = new HashSet<int>();
        for (int draw = 0; draw < 2000; draw++) {
            forced.Add(cluster.getPiece(level, true));
            free.Add(cluster.getPiece(level, false));
        }
        // With true the colour is never 0, so level 4 yields exactly 1 to 4. With false, 0 can
        // come too, giving five values.
        Assert.Equal(colours, forced.Count);
        Assert.All(forced, colour => Assert.InRange(colour, 1, colours));
        Assert.Equal(colours + 1, free.Count);
        Assert.All(free, colour => Assert.InRange(colour, 0, colours));
    }

    [Fact]
    public void Generate3EmptiesEachOfItsFourSlots() {
        Cluster cluster = new Cluster();
        bool[] emptied = new bool[4];
        // Across 400 three-cell pieces, each of the four slots must have been the empty one at
        // least once.
        for (int roll = 0; roll < 400; roll++) {
            cluster.Generate3(5);
            Assert.Equal(3, cluster.clusterSize);
            Assert.Equal(3, Coloured(cluster));
            emptied[0] |= cluster.piece[0][0].color == 0;
            emptied[1] |= cluster.piece[0][1].color == 0;
            emptied[2] |= cluster.piece[1][0].color == 0;
            emptied[3] |= cluster.piece[1][1].color == 0;
        }
        Assert.All(emptied, Assert.True);
    }
}

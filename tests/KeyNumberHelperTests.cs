/*
 * Checks the helpers that treat a key number as a path of fixed-width digit groups, where the
 * first argument is the group width. A child adds one group to its parent, the root is the first
 * group, and the level counts groups. The tree-text cases pin down the indentation and the
 * box-drawing mark chosen for each neighbour layout.
 */
using H;
using Xunit;

public class KeyNumberHelperTests
{
    [Fact]
    public void ChildParentAndRootFollowTheTwoDigitSpan()
    {
        // With width 2, "1001" is one group longer than "10" and starts with it. "100101" is two
        // groups deeper and "1101" starts under another root, so both fail.
        Assert.True(KeyNumberHelper.IsChildKeyNumber(2, "10", "1001"));
        Assert.False(KeyNumberHelper.IsChildKeyNumber(2, "10", "100101"));
        Assert.False(KeyNumberHelper.IsChildKeyNumber(2, "10", "1101"));
        // A root has no parent, so the parent of "10" is "10" itself.
        Assert.Equal("1001", KeyNumberHelper.GetParentKeyNumber(2, "100102"));
        Assert.Equal("10", KeyNumberHelper.GetParentKeyNumber(2, "10"));
        Assert.Equal("10", KeyNumberHelper.GetRootKeyNumber(2, "100102"));
        // Six digits over width 2 gives level 3.
        Assert.Equal(3, KeyNumberHelper.GetMenuLevel(2, "100102"));
    }

    [Fact]
    public void SameLevelNeedsTheSameLengthAndParent()
    {
        Assert.True(KeyNumberHelper.IsSamelevelMenu(2, "1001", "1002"));
        Assert.False(KeyNumberHelper.IsSamelevelMenu(2, "1001", "1101"));
        Assert.False(KeyNumberHelper.IsSamelevelMenu(2, "1001", "100101"));
    }

    [Fact]
    public void TreeTextIndentsByDepth()
    {
        Assert.Equal("　　新闻", KeyNumberHelper.GetTreeNodeText("1001", " 新闻 "));
        Assert.Equal("新闻", KeyNumberHelper.GetTreeNodeText("1001", "新闻", 2));
        // Two things choose the mark. When "1001" is not under the second key the mark is ┫ or ┓,
        // and when it is the mark is ┛ or ┃. ┓ and ┃ appear when the fourth key is a child of
        // "1001".
        Assert.Equal("　　　　┫新闻", KeyNumberHelper.GetTreeNodeText(2, "11", "1001", "1101", "新闻"));
        Assert.Equal("　　　　┓新闻", KeyNumberHelper.GetTreeNodeText(2, "11", "1001", "100101", "新闻"));
        Assert.Equal("　　　　┛新闻", KeyNumberHelper.GetTreeNodeText(2, "10", "1001", "1002", "新闻"));
        Assert.Equal("　　　　┃新闻", KeyNumberHelper.GetTreeNodeText(2, "10", "1001", "100101", "新闻"));
        Assert.Equal("　　　　┓新闻", KeyNumberHelper.GetTreeNodeText(2, "1001", "100101", "新闻"));
        Assert.Equal("　　　　┛新闻", KeyNumberHelper.GetTreeNodeText(2, "1001", "1002", "新闻"));
        // A width of 0 throws the plain Exception type, which Assert.Throws requires exactly.
        Assert.Throws<System.Exception>(() => KeyNumberHelper.IsChildKeyNumber(0, "10", "1001"));
    }
}

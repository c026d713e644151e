/*
 * Tests the member and ban list tabs against the fixture's ini files in the server folder. Each
 * test drives the window through Window.Run, selects rows by index and clicks handlers by name.
 * window.Rows gives each row of a list as its state and key joined by a space. The tests check
 * both the views and the files that the save handlers write.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ListTests
{
    [Fact]
    public void DonatorsAreAddedRemovedClearedAndSavedKeepingTheFilesOtherEntries()
    {
        Window.Run(window =>
        {
            ListView donators = window.Get<ListView>("donatorsListView");
            // Admin row 1 is bob, and Add appends him after dave.
            window.Select("adminsListView", 1);
            window.Click("OnAddDonatorClick");
            // Add all appends every admin, including ones already listed, so bob appears twice.
            window.Click("OnAddAllDonatorsClick");
            Assert.Equal(new[] { "dave", "bob", "alice", "bob", "carol" }, donators.Items.Cast<ListViewItem>().Select(item => item.Text));
            // Rows 0 and 3 are dave and the second bob, leaving bob, alice and carol.
            window.Select("donatorsListView", 0, 3);
            window.Click("OnRemoveDonatorClick");
            window.Click("OnSaveDonatorsClick");
            // Saving rewrites the Players section as one Name entry per row and keeps the Rewards
            // section.
            Assert.Equal(new[] { "[Players]", "Name=bob", "Name=alice", "Name=carol", "[Rewards]", "Slot=reserved" }, File.ReadAllLines(Path.Combine(window.ServerDirectory, "donators.ini")));
            // Clear empties only the view, and Reload reads back the file just saved.
            window.Click("OnClearDonatorsClick");
            Assert.Empty(donators.Items);
            window.Click("OnReloadDonatorsClick");
            Assert.Equal(new[] { "bob", "alice", "carol" }, donators.Items.Cast<ListViewItem>().Select(item => item.Text));
        });
    }

    [Fact]
    public void BansAndWhitelistLoadMainAndExtraEntriesOfTheSection()
    {
        Window.Run(window =>
        {
            // Main and extra entries of the section both show, each with its enabled state.
            Assert.Equal(new[] { "True 0x0110000100000005", "False 0x011000010000002A", "True 0x0110000100000101", "False 0x0110000100000200" }, window.Rows("bansListView"));
            Assert.Equal(new[] { "True 203.0.113.7", "False 203.0.113.8", "True 198.51.100.20" }, window.Rows("whitelistListView"));
            // Every loaded ban shows the fixed name until Refresh runs.
            Assert.All(window.Get<ListView>("bansListView").Items.Cast<ListViewItem>(), item => Assert.Equal("(no name)", item.SubItems[2].Text));
        });
    }

    [Fact]
    public void IpsAreAddedValidAndOnceToggledAndRemoved()
    {
        Window.Run(window =>
        {
            window.Click("OnAddWhitelistClick", Window.Type("203.0.113.99"));
            window.Click("OnAddWhitelistClick", Window.Type("203.0.113.256"), Window.Press(DialogResult.OK));
            window.Click("OnAddWhitelistClick", Window.Type("203.0.113.7"), Window.Press(DialogResult.OK));
            Assert.Equal(new[] { "Add IP", "Add IP", "Invalid IP", "Add IP", "Already listed" }, window.Dialogs);
            // Toggling flips each selected row: .7 goes from True to False and .8 from False to
            // True. Row 0 is then deselected, so Remove takes only .8, and .99 stays appended
            // last.
            window.Select("whitelistListView", 0, 1);
            window.Click("OnToggleWhitelistClick");
            window.Get<ListView>("whitelistListView").Items[0].Selected = false;
            window.Click("OnRemoveWhitelistClick");
            Assert.Equal(new[] { "False 203.0.113.7", "True 198.51.100.20", "True 203.0.113.99" }, window.Rows("whitelistListView"));
        });
    }

    [Fact]
    public void SaveBansWritesEveryRowUnderThePlainKeysAndKeepsTheOtherEntries()
    {
        Window.Run(window =>
        {
            // Ban 0x...05 goes from enabled to disabled, and whitelist row 1 (.8) is removed.
            window.Select("bansListView", 0);
            window.Click("OnToggleBanClick");
            window.Select("whitelistListView", 1);
            window.Click("OnRemoveWhitelistClick");
            string[] bans = window.Rows("bansListView");
            window.Click("OnSaveBansClick");
            // The section's other entries come first, unchanged. Each ban row is written under
            // BanID or OffBanID by its state, and each address gets the IP: prefix that reading
            // strips again.
            Assert.Equal(new[]
            {
                "[ServerAccess]", "BanMessage=You are banned from this server.", "MaxPing=250",
                "OffBanID=0x0110000100000005", "OffBanID=0x011000010000002A", "BanID=0x0110000100000101", "OffBanID=0x0110000100000200",
                "AllowIP=IP:203.0.113.7", "AllowIP=IP:198.51.100.20"
            }, File.ReadAllLines(Path.Combine(window.ServerDirectory, "bans.ini")));
            // Reloading the saved file gives back the same rows, which shows that the save and
            // load round-trip.
            window.Click("OnReloadBansClick");
            Assert.Equal(bans, window.Rows("bansListView"));
            Assert.Equal(new[] { "True 203.0.113.7", "True 198.51.100.20" }, window.Rows("whitelistListView"));
        });
    }

    [Fact]
    public void ExportedListsImportIntoEmptiedViewsSkippingRowsShown()
    {
        Window.Run(window =>
        {
            string path = Path.Combine(window.ServerDirectory, "export.ini");
            string[] bans = window.Rows("bansListView");
            string[] whitelist = window.Rows("whitelistListView");
            window.Click("OnExportListsClick", Window.Pick(path));
            // Every row but the first ban is removed. Import then appends the exported rows,
            // skipping the ban still shown, so both lists come back in their old order.
            window.Select("bansListView", 1, 2, 3);
            window.Click("OnRemoveBanClick");
            window.Select("whitelistListView", 0, 1, 2);
            window.Click("OnRemoveWhitelistClick");
            Assert.Equal(bans.Take(1), window.Rows("bansListView"));
            Assert.Empty(window.Rows("whitelistListView"));
            window.Click("OnImportListsClick", Window.Pick(path));
            Assert.Equal(bans, window.Rows("bansListView"));
            Assert.Equal(whitelist, window.Rows("whitelistListView"));
        });
    }
}

/*
 * Builds a three-entry context menu (history, configuration, exit) whose click handlers open
 * shared forms or close the application. start initializes the shared Program instance before
 * building the menu, while Create alone only builds a new menu.
 */
using System;
using System.Windows.Forms;

namespace CheckInClient {
    class ContextMenus {

        public Program prog;
        public ContextMenuStrip start() {
            prog = Program.Instance;
            // init runs and is logged before Create, so the menu is returned only after the shared
            // instance has been set up.
            prog.init();
            Program.writeLog("Done with Program.Instance.init()");
            return Create();
        }

        public ContextMenuStrip Create() {
            // Entries are added in display order: history, separator, configuration, separator,
            // exit. Each caption is looked up in Language by key.
            ContextMenuStrip rc = new ContextMenuStrip();

            // Let's add history
            ToolStripMenuItem tsmi = new ToolStripMenuItem();
            tsmi.Text = Language.Instance.GetVar("history");
            tsmi.Click += onContextMenuHistoryOption;
            tsmi.Image = Properties.Resources.kiosk_pop_up_history_icon;
            rc.Items.Add(tsmi);

            // Add a separator
            ToolStripSeparator tsmiSeparator1 = new ToolStripSeparator();
            rc.Items.Add(tsmiSeparator1);

            // Let's add configuration
            tsmi = new ToolStripMenuItem();
            tsmi.Text = Language.Instance.GetVar("configuration");
            tsmi.Click += onOptionsClick;
            tsmi.Image = Properties.Resources.kiosk_pop_up_configuration_icon;
            rc.Items.Add(tsmi);

            // Add a separator
            ToolStripSeparator tsmiSeparator2 = new ToolStripSeparator();
            rc.Items.Add(tsmiSeparator2);

            // Let's add Exit
            tsmi = new ToolStripMenuItem();
            tsmi.Text = Language.Instance.GetVar("exit");
            tsmi.Click += onExitClick;
            tsmi.Image = Properties.Resources.kiosk_pop_up_exit_icon;
            rc.Items.Add(tsmi);

            return rc;
        }

        void onOptionsClick(object sender, EventArgs e) {
            screenSettingsMainForm.Instance.ShowThreadSafe();
        }

        public void onContextMenuHistoryOption(object sender, EventArgs e) {
            Program.historyForm.ShowThreadSafe();

        }

        void onExitClick(object sender, EventArgs e) {
            Program.Instance.CloseApplication();
        }
    }
}

// Stand-in for the maker's general library (FSLib.Windows.Dialogs), which can't be had here: only
// the members that the program calls, written from their callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Components;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 向导的一个步骤（一个控件）
    /// </summary>
    public interface IWizard
    {
        StepInfo StepInfo { get; }
        bool CheckCanNext();
        bool CheckCanPrev();
        bool CheckCanCancel();
        object GoNext();
        object GoPrev();
        void ShowFromNext(object param);
        void ShowFromPrev(object param);
        void ShowFromJump(object param);
        void Cancel();
        void Finish();
        string HeaderText { get; }
        string FooterText { get; }
        Image HeaderImage { get; }
        string StepDescription { get; }
    }

    /// <summary>
    /// 分步向导：顶部标题、左侧步骤列表、右侧当前步骤、底部按钮
    /// </summary>
    public class Wizard : Form
    {
        protected SplitContainer mainSpliter;
        protected SplitContainer bodySpliter;
        private readonly Label lblHeader = new Label { Dock = DockStyle.Fill, Font = new Font(Control.DefaultFont, FontStyle.Bold), Padding = new Padding(8) };
        private readonly ListBox lstSteps = new ListBox { Dock = DockStyle.Fill, Enabled = false, IntegralHeight = false };
        private readonly Label lblFooter = new Label { AutoSize = true, Padding = new Padding(0, 8, 0, 0) };
        private readonly Button btnBack = new Button { Text = "< 上一步" };
        private readonly Button btnNext = new Button { Text = "下一步 >" };
        private readonly Button btnFinish = new Button { Text = "完成" };
        private readonly Button btnCancel = new Button { Text = "取消" };
        private readonly List<IWizard> steps = new List<IWizard>();
        private int current = -1;

        public Wizard()
        {
            mainSpliter = new SplitContainer { Size = new Size(571, 362), Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel1, IsSplitterFixed = true };
            bodySpliter = new SplitContainer { Size = new Size(571, 305), Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1, IsSplitterFixed = true, SplitterDistance = 140 };
            mainSpliter.Panel1.Controls.Add(lblHeader);
            mainSpliter.Panel2.Controls.Add(bodySpliter);
            bodySpliter.Panel1.Controls.Add(lstSteps);

            var footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 41, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            footer.Controls.AddRange(new Control[] { btnCancel, btnFinish, btnNext, btnBack, lblFooter });
            Controls.Add(mainSpliter);
            Controls.Add(footer);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;

            btnNext.Click += delegate { Next(); };
            btnBack.Click += delegate { Back(); };
            btnFinish.Click += delegate { FinishWizard(); };
            btnCancel.Click += delegate { CancelWizard(); };
        }

        public string AppText { get; set; }
        public string HeaderText { get; set; }
        public int HeaderHeight { get; set; }
        public ImageLayout LeftImageLayout { get; set; }

        public bool ShowHeader
        {
            get { return !mainSpliter.Panel1Collapsed; }
            set { mainSpliter.Panel1Collapsed = !value; }
        }

        /// <summary>
        /// 各步骤之间传递的数据；完成后为编辑过的数据
        /// </summary>
        public object PageData { get; set; }

        public void AddStep(IWizard step)
        {
            var control = (Control)step;
            control.Dock = DockStyle.Fill;
            control.Visible = false;
            bodySpliter.Panel2.Controls.Add(control);
            steps.Add(step);
            lstSteps.Items.Add(step.StepInfo.Title);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!string.IsNullOrEmpty(AppText))
                Text = AppText;
            if (steps.Count > 0)
            {
                steps[0].ShowFromPrev(PageData);
                ShowStep(0);
            }
        }

        void ShowStep(int index)
        {
            if (current >= 0)
                ((Control)steps[current]).Visible = false;
            current = index;
            var step = steps[index];
            ((Control)step).Visible = true;
            lstSteps.SelectedIndex = index;
            lblHeader.Text = (step.HeaderText ?? HeaderText) + "\r\n" + step.StepDescription;
            lblFooter.Text = step.FooterText;
            btnBack.Enabled = index > 0;
            btnNext.Enabled = index < steps.Count - 1;
            // 只有最后一步可以完成，这时每个步骤都已经拿到数据
            btnFinish.Enabled = index == steps.Count - 1;
        }

        void Next()
        {
            if (current >= steps.Count - 1 || !steps[current].CheckCanNext())
                return;
            var data = steps[current].GoNext();
            steps[current + 1].ShowFromPrev(data);
            ShowStep(current + 1);
        }

        void Back()
        {
            if (current <= 0 || !steps[current].CheckCanPrev())
                return;
            var data = steps[current].GoPrev();
            steps[current - 1].ShowFromNext(data);
            ShowStep(current - 1);
        }

        void FinishWizard()
        {
            if (!steps[current].CheckCanNext())
                return;
            steps.ForEach(s => s.Finish());
            PageData = steps[current].GoNext() ?? PageData;
            DialogResult = DialogResult.OK;
            Close();
        }

        void CancelWizard()
        {
            if (current >= 0 && !steps[current].CheckCanCancel())
                return;
            steps.ForEach(s => s.Cancel());
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

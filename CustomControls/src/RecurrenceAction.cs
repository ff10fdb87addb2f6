/*
 * A WinForms control that edits a repeating schedule: the kind of period, an interval, the chosen
 * weekdays, a time of day and an action label. It also computes when the action should next run.
 * Private fields hold the schedule. Control handlers copy user edits into the fields, and the
 * public setters write the fields and then queue a matching control update with BeginInvoke. Both
 * paths raise the per-field events and queue a refresh of the summary label, whose text change
 * raises ValueChanged. NextActionTime and IsActionHappend read only the fields, while the Text
 * summary reads the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class RecurrenceAction : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These defaults are what NextActionTime uses until a handler or setter changes them. The
        /// combo box shows no selection until Load pushes them into the controls.
        /// </summary>
        private RecurrenceEnum recurrence = RecurrenceEnum.Daily;
        private int every = 1;
        private DayOfWeek[] weekday = new DayOfWeek[] { };
        /// <summary>
        /// Taken from the clock when the control is built, seconds included, so a new control
        /// defaults to its creation time of day.
        /// </summary>
        private TimeSpan time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        private string action = "Thực hiện";

        /// <summary>
        /// The order must match the combo box items (hourly, daily, weekly, monthly at indices 0 to
        /// 3), because the index and the enum are cast into each other.
        /// </summary>
        public enum RecurrenceEnum
        {
            Hourly,
            Daily,
            Weekly,
            Monthly
        }

        #region Public Event Handler

        /// <summary>
        /// ValueChanged comes from the summary label's TextChanged, so it fires after a queued
        /// summary refresh runs. The other events fire both on user edits and from the property
        /// setters.
        /// </summary>
        public event EventHandler ValueChanged;
        public event EventHandler LoadCompleted;
        public event EventHandler RecurrenceChanged;
        public event EventHandler EveryChanged;
        public event EventHandler WeekdayChanged;
        public event EventHandler TimeChanged;
        public event EventHandler ActionChanged;

        #endregion

        public RecurrenceAction()
        {
            // The handlers are attached after InitializeComponent, so the values the designer
            // sets, such as numEvery starting at 1, raise no events.
            InitializeComponent();
            cboRecurrence.SelectedIndexChanged += new EventHandler(cboRecurrence_SelectedIndexChanged);
            numEvery.ValueChanged += new EventHandler(numEvery_ValueChanged);
            btnT2.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnT3.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnT4.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnT5.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnT6.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnT7.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            btnCN.CheckedChanged += new EventHandler(ButtonWeekday_CheckedChanged);
            dateTimeBackup.ValueChanged += new EventHandler(dateTimeBackup_ValueChanged);
            this.Load += new EventHandler(RecurrenceAction_Load);
            lblBackup.TextChanged += new EventHandler(lblBackup_TextChanged);
        }

        void lblBackup_TextChanged(object sender, EventArgs e)
        {
            OnValueChanged(EventArgs.Empty);
        }

        void RecurrenceAction_Load(object sender, EventArgs e)
        {
            // The updates are only queued, so LoadCompleted is raised before the controls actually
            // show the field values.
            UpdateControl();
            OnLoadCompleted(EventArgs.Empty);
        }

        void dateTimeBackup_ValueChanged(object sender, EventArgs e)
        {
            // The picker's date part is ignored; only hour, minute and second are kept.
            time = new TimeSpan(dateTimeBackup.Value.Hour, dateTimeBackup.Value.Minute, dateTimeBackup.Value.Second);
            UpdateMessage();
            OnTimeChanged(EventArgs.Empty);
        }

        void ButtonWeekday_CheckedChanged(object sender, EventArgs e)
        {
            // This local list shadows the field. It is built in a fixed order, Monday through
            // Saturday and then Sunday, and the weekly branch of NextActionTime scans in that
            // order.
            List<DayOfWeek> weekday = new List<DayOfWeek>();
            if (btnT2.Checked)
                weekday.Add(DayOfWeek.Monday);
            if (btnT3.Checked)
                weekday.Add(DayOfWeek.Tuesday);
            if (btnT4.Checked)
                weekday.Add(DayOfWeek.Wednesday);
            if (btnT5.Checked)
                weekday.Add(DayOfWeek.Thursday);
            if (btnT6.Checked)
                weekday.Add(DayOfWeek.Friday);
            if (btnT7.Checked)
                weekday.Add(DayOfWeek.Saturday);
            if (btnCN.Checked)
                weekday.Add(DayOfWeek.Sunday);

            this.weekday = weekday.ToArray();

            UpdateMessage();
            OnWeekdayChanged(EventArgs.Empty);
        }

        void numEvery_ValueChanged(object sender, EventArgs e)
        {
            // The designer bounds the spinner to 1 through 1000, so the cast stays in int range.
            every = (int)numEvery.Value;
            UpdateMessage();
            OnEveryChanged(EventArgs.Empty);
        }

        void cboRecurrence_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the item order matching RecurrenceEnum.
            recurrence = (RecurrenceEnum)cboRecurrence.SelectedIndex;

            // Takes the second word of the item text, so "Theo tuần" gives "tuần". Every item has
            // two words, so index 1 exists.
            lblEvery.Text = cboRecurrence.Text.Split(' ')[1];
            UpdateMessage();
            // The weekday strip is only relevant for Weekly.
            if (cboRecurrence.SelectedIndex == (int)RecurrenceEnum.Weekly) tsWeekday.Visible = true;
            else tsWeekday.Visible = false;
            OnRecurrenceChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Each On method raises its event only when at least one handler is attached.
        /// </summary>
        private void OnLoadCompleted(EventArgs e)
        {
            if (LoadCompleted != null)
                LoadCompleted(this, e);
        }

        private void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        private void OnRecurrenceChanged(EventArgs e)
        {
            if (RecurrenceChanged != null)
                RecurrenceChanged(this, e);
        }

        private void OnEveryChanged(EventArgs e)
        {
            if (EveryChanged != null)
                EveryChanged(this, e);
        }

        private void OnWeekdayChanged(EventArgs e)
        {
            if (WeekdayChanged != null)
                WeekdayChanged(this, e);
        }

        private void OnTimeChanged(EventArgs e)
        {
            if (TimeChanged != null)
                TimeChanged(this, e);
        }

        private void OnActionChanged(EventArgs e)
        {
            if (ActionChanged != null)
                ActionChanged(this, e);
        }

        public DateTime ConvertToDateTime(string dateTime)
        {
            // Expects text of the form dd/MM/yyyy HH:mm with a single space between date and time.
            // A string without a space throws IndexOutOfRangeException, and non-digits at the
            // fixed positions make int.Parse throw.
            string date = dateTime.Split(' ')[0]; // dd/MM/yyyy
            string time = dateTime.Split(' ')[1];

            int day = int.Parse(date.Substring(0, 2));
            int month = int.Parse(date.Substring(3, 2));
            int year = int.Parse(date.Substring(6, 4));

            int hours = int.Parse(time.Substring(0, 2));
            int minutes = int.Parse(time.Substring(3, 2));

            // Any seconds in the input are dropped, so "14:30:59" becomes 14:30:00.
            return new DateTime(year, month, day, hours, minutes, 0);
        }

        #region Public Function Handler

        /// <summary>
        /// Trả về thời điểm thực hiện action kế tiếp kể từ thời điểm sau nhất của thời gian do function truyền vào(lastActionTime)
        /// </summary>
        public DateTime NextActionTime(DateTime lastActionTime)
        {
            if (lastActionTime > DateTime.Now) return lastActionTime; // Nếu lastActionTime là lớn hơn thời gian hiện tại thì trả về lastActionTime

            DateTime next;

            if (recurrence == RecurrenceEnum.Hourly)
            {
                // Starts from the last run's date at the stored time, moved forward by every
                // hours. With time 10:15 and every 2, that is 12:15 on that date.
                next = new DateTime((lastActionTime.Year),
                              lastActionTime.Month,
                              lastActionTime.Day,
                              time.Hours,
                              time.Minutes, time.Seconds).AddHours(every);
                // A last run later that day moves on by whole periods to the first time after it:
                // last run 14:00 gives 14:15.
                if (next <= lastActionTime)
                    next = next.AddHours(every * Math.Floor((lastActionTime - next).TotalHours / every + 1));
            }
            else if (recurrence == RecurrenceEnum.Daily)
            {
                // Only the last run's date matters here. A last run at any hour of day D with
                // every 3 gives day D+3 at the stored time.
                next = new DateTime((lastActionTime.Year),
                              lastActionTime.Month,
                              lastActionTime.Day,
                              time.Hours,
                              time.Minutes, time.Seconds).AddDays(every);
            }
            else if (recurrence == RecurrenceEnum.Monthly)
            {
                int month = 0;
                // Maps the month onto 1 to 12. Month 11 with every 3 gives 14 % 12 = 2, and month
                // 9 with every 3 gives 12 % 12 = 0, which becomes 12.
                if ((lastActionTime.Month + every) % 12 == 0) // Nếu tháng do function truyền vào + với every mà trả về số dư là 0 thì có nghĩa là kết quả sẽ là tháng 12
                {
                    month = 12;
                }
                else month = (lastActionTime.Month + every) % 12; // Ngược lại thì sẽ tìmg được tháng cần restart vào

                // The year advances by whole wraps past December. Month 11 with every 3 gives
                // (3+11-1)/12 = 1, so February of the next year. The result is always the first
                // day of the month.
                next = new DateTime((lastActionTime.Year) + (every + lastActionTime.Month - 1) / 12, month, 1, time.Hours, time.Minutes, time.Seconds);
            }
            else // Weekly
            {
                bool foundResult = false;
                int subDay = 0;
                DayOfWeek nextDayOfWeek = DayOfWeek.Monday;
                // With no day chosen, the loop never runs, and Monday is used as the day to jump
                // back to.
                if (weekday.Length == 0) nextDayOfWeek = DayOfWeek.Monday;
                else nextDayOfWeek = weekday[0];

                // DayOfWeek counts Sunday as 0, so subDay is the number of days ahead within the
                // same Sunday-to-Saturday week. With Tuesday and Thursday chosen and a last run on
                // Wednesday (3), Tuesday gives -1 and Thursday gives 1, so Thursday wins.
                for (int i = 0; i < weekday.Length; i++)
                {
                    subDay = weekday[i] - lastActionTime.DayOfWeek; // Trừ ngày thứ(VD: thứ 2,3,4...) nhận vào cho ngày lastActionTime để tìm subDay theo yêu cầu
                    // Sunday is treated as the end of the week rather than its start. With only
                    // Sunday chosen and a last run on Friday (5), it is 7-5 = 2 days ahead.
                    if (weekday[i] == DayOfWeek.Sunday && lastActionTime.DayOfWeek != DayOfWeek.Sunday)
                    {
                        nextDayOfWeek = DayOfWeek.Sunday;
                        subDay = 7 - (int)lastActionTime.DayOfWeek;
                        foundResult = true;
                        break;
                    }
                    // The first chosen day later in the week wins, so the result depends on the
                    // array order. The button handler supplies ascending order; an array given
                    // through the Weekday setter in another order can pick a later day first.
                    if (subDay > 0)
                    {
                        nextDayOfWeek = weekday[i];
                        foundResult = true;
                        break;
                    }
                }
                // A day found later in the same week ignores every; the interval only applies when
                // wrapping back to the first chosen day.
                if (foundResult)
                {
                    next = new DateTime((lastActionTime.Year),
                              lastActionTime.Month,
                              lastActionTime.Day,
                              time.Hours,
                              time.Minutes, time.Seconds).AddDays(subDay);
                }
                else
                {
                    // No chosen day falls later in the week, so go back to the first chosen day
                    // and jump a whole period. Example: Mon and Wed chosen, last run Friday (5):
                    // subDay 5-1=4, adds 7-4=3 days to reach Monday. With every 2 it adds 10 days.
                    // Only Sunday chosen and last run on a Sunday: subDay 0, a whole period.
                    if (lastActionTime.DayOfWeek == DayOfWeek.Sunday)
                        subDay = (7 - (int)nextDayOfWeek) % 7;
                    else
                        subDay = lastActionTime.DayOfWeek - nextDayOfWeek;
                    next = new DateTime((lastActionTime.Year),
                              lastActionTime.Month,
                              lastActionTime.Day,
                              time.Hours,
                              time.Minutes, time.Seconds).AddDays(every * 7 - subDay);
                }
            }
            return next;
        }

        /// <summary>
        /// Trả về giá trị xác định từ function truyền vào(thời gian) action đã được thực hiện chưa
        /// </summary>
        public bool IsActionHappend(DateTime lastActionTime)
        {
            // A last run in the future counts as not yet due.
            if (lastActionTime > DateTime.Now) return false;

            // The comparison is strict, so at exactly the next action time this still returns
            // false.
            if (DateTime.Now > NextActionTime(lastActionTime)) return true;
            else return false;
        }

        #endregion

        #region Private Function Handler

        private void UpdateRecurrence()
        {
            // Before the handle exists these do nothing. The Load handler pushes the field values
            // instead. BeginInvoke also lets a setter be called from another thread, with the
            // control change running later on the UI thread.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    cboRecurrence.SelectedIndex = (int)recurrence;
                }));
            }
        }

        private void UpdateEvery()
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    numEvery.Value = every;
                }));
            }
        }

        private void UpdateWeekday()
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // Every button is cleared first, so days missing from weekday end up
                    // unchecked. Each Checked change runs ButtonWeekday_CheckedChanged, which
                    // rebuilds the field from the buttons in Monday-to-Sunday order and raises
                    // WeekdayChanged each time.
                    btnT2.Checked = false;
                    btnT3.Checked = false;
                    btnT4.Checked = false;
                    btnT5.Checked = false;
                    btnT6.Checked = false;
                    btnT7.Checked = false;
                    btnCN.Checked = false;
                    foreach (DayOfWeek w in weekday)
                    {
                        switch (w)
                        {
                            case DayOfWeek.Friday:
                                btnT6.Checked = true;
                                break;
                            case DayOfWeek.Monday:
                                btnT2.Checked = true;
                                break;
                            case DayOfWeek.Saturday:
                                btnT7.Checked = true;
                                break;
                            case DayOfWeek.Sunday:
                                btnCN.Checked = true;
                                break;
                            case DayOfWeek.Thursday:
                                btnT5.Checked = true;
                                break;
                            case DayOfWeek.Tuesday:
                                btnT3.Checked = true;
                                break;
                            case DayOfWeek.Wednesday:
                                btnT4.Checked = true;
                                break;
                        }
                    }
                }));
            }
        }

        private void UpdateTime()
        {
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // Today's date is used only to build a valid DateTime. TimeSpan.Hours is the
                    // hour component, so a TimeSpan of a day and two hours shows as 02.
                    dateTimeBackup.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, time.Hours, time.Minutes, time.Seconds);
                }));
            }
        }

        private void UpdateMessage()
        {
            if (this.IsHandleCreated)
            {
                // Queued like the other Update methods, so it runs after them.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // Text reads the controls, so this must run after the queued control updates
                    // to show the new values.
                    lblBackup.Text = this.Text;
                }));
            }
        }

        private void UpdateControl()
        {
            // The summary needs the recurrence set first, because Text indexes the second word of
            // the selected item.
            this.UpdateRecurrence();
            this.UpdateEvery();
            this.UpdateWeekday();
            this.UpdateTime();
            this.UpdateMessage();
        }

        #endregion

        #region Public Properties Handler
       
        /// <summary>
        /// Định kỳ thực hiện theo: Hourly, Daily, Weekly, Monthly
        /// </summary>
        public RecurrenceEnum Recurrence
        {
            get
            {
                return recurrence;
            }
            set
            {
                recurrence = value;
                // The event is raised before the control is updated. When the queued update
                // changes the combo box, its handler raises RecurrenceChanged again.
                OnRecurrenceChanged(EventArgs.Empty);
                UpdateRecurrence();
            }
        }
        /// <summary>
        /// Bạn có thể tự set hoặc lấy lên
        /// </summary>
        public int Every
        {
            get
            {
                return every;
            }
            set
            {
                // The queued update assigns this to numEvery, whose range is 1 to 1000. A value
                // outside that range makes that assignment throw on the UI thread, even though
                // NextActionTime would already be using it.
                every = value;
                OnEveryChanged(EventArgs.Empty);
                UpdateEvery();
            }
        }
        /// <summary>
        /// Thời gian thực hiện theo các ngày trong tuần(các ngày trong tuần)
        /// </summary>
        public DayOfWeek[] Weekday
        {
            get
            {
                return weekday;
            }
            set
            {
                // The array is kept as given until the queued update rebuilds it from the buttons,
                // which reorders it and drops duplicates. A null value makes NextActionTime and
                // UpdateWeekday throw on weekday.Length and foreach.
                weekday = value;
                OnWeekdayChanged(EventArgs.Empty);
                UpdateWeekday();
            }
        }
        /// <summary>
        /// Thời gian thực hiện action
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                return time;
            }
            set
            {
                // Once the queued update moves the picker, its handler recomputes time from the
                // picker and raises TimeChanged again.
                time = value;
                OnTimeChanged(EventArgs.Empty);
                UpdateTime();
            }
        }
        /// <summary>
        /// Action muốn hiển thị
        /// </summary>
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                // Only the summary is refreshed; no per-field event is raised for the action text.
                UpdateMessage();

            }
        }
        /// <summary>
        /// Hiển thị thông điệp
        /// </summary>
        public override string Text
        {
            get
            {
                string message;
                message = action + " mỗi ";
                // The count is written only above 1, so the summary reads "mỗi tuần" for 1 and
                // "mỗi 2 tuần" for 2.
                if (numEvery.Value > 1)
                    message += numEvery.Value.ToString() + " ";

                // This needs a selected item: with none, Text is empty, Split yields one element
                // and index 1 throws.
                string period = cboRecurrence.Text.Split(' ')[1];
                message += period;
                // Hourly schedules show only the minute, because that is the only part of the time
                // that repeats each hour.
                if (cboRecurrence.SelectedIndex != (int)RecurrenceEnum.Hourly)
                    message = message + " vào lúc " + dateTimeBackup.Value.ToString("HH:mm");
                else message = message + " vào phút " + dateTimeBackup.Value.ToString("mm");

                if (cboRecurrence.SelectedIndex == (int)RecurrenceEnum.Weekly)
                {
                    string cWeekday = "";

                    if (btnT2.Checked)
                        cWeekday += "T2, ";
                    if (btnT3.Checked)
                        cWeekday += "T3, ";
                    if (btnT4.Checked)
                        cWeekday += "T4, ";
                    if (btnT5.Checked)
                        cWeekday += "T5, ";
                    if (btnT6.Checked)
                        cWeekday += "T6, ";
                    if (btnT7.Checked)
                        cWeekday += "T7, ";
                    if (btnCN.Checked)
                        cWeekday += "CN, ";

                    if (cWeekday.Trim() != "")
                    {
                        // Cuts the trailing ", ", so T2 and T4 give "T2, T4". With no day checked,
                        // the weekday clause is left out.
                        cWeekday = cWeekday.Substring(0, cWeekday.Length - 2);
                        message = message + " các ngày " + cWeekday;
                    }
                }
                return message;
            }

        }


        #endregion
    }
}

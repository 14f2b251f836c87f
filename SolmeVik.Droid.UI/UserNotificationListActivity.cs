/*
 * Shows a list of UserNotificationLog entries fetched through AuthenticationLogic, newest first.
 * Two bulk buttons mark entries read or archive them, and a per-row swipe menu does the same for
 * one entry. InitControls wires the views and handlers, then calls LoadData; OnResume also calls
 * LoadData. LoadData fetches the log and passes it to SetData, which either rebuilds the adapter
 * on the UI thread or shows the empty-state image. Every status change ends with another LoadData
 * call, so rows are never edited in place. The swipe handlers save the scroll position in mIndex
 * and mTop first, and SetData restores it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using System;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using Android.Support.V7.Widget;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Сонордуулга", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UserNotificationListActivity : BaseAppCompatActivity, ISwipeMenuCreator, SolmeVik.Droid.Controls.Inherited.IOnMenuItemClickListener
    {
        /// <summary>
        /// Replaced by a new adapter on every successful non-empty load, so row positions always
        /// index the latest sorted list.
        /// </summary>
        private UserNotificationListAdapter mAdapter;

        /// <summary>
        /// Set to a new empty list at the start of each load, then to the fetched result.
        /// </summary>
        private List<UserNotificationLog> mData;

        private SmartSwipeListView mList;

        private SmartImageView mImageNull;

        private CardView btnRead;

        private CardView btnDelete;

        /// <summary>
        /// Adapter position of the first visible row, saved before a swipe-triggered reload and
        /// passed to SetSelectionFromTop in SetData.
        /// </summary>
        private int mIndex = 0;

        /// <summary>
        /// Pixel offset of that row from the list's top padding, saved together with mIndex.
        /// </summary>
        private int mTop = 0;

        public UserNotificationListActivity()
        {
            // InitControls looks up the ids lvData, imgNull, btnRead and btnDelete, so this layout
            // must contain them.
            LayoutName = "ui_notification_list";
        }

        public override void InitControls()
        {
            base.InitControls();

            mList = ResourcesUtils.FindViewById<SmartSwipeListView>(this, "lvData");

            mImageNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");

            btnRead = ResourcesUtils.FindViewById<CardView>(this, "btnRead");
            btnDelete = ResourcesUtils.FindViewById<CardView>(this, "btnDelete");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // The reload inside this callback does not update mIndex or mTop, so the list returns
            // to whatever position was last saved (0, 0 until a swipe action runs).
            btnRead.Click += delegate
            {
                UserInterfaceUtils.ShowQuestion(this, "Бүгдийн уншсан болгохдоо итгэлтэй байна уу?", "Асуулт", async delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (AuthenticationLogic mLogic = new AuthenticationLogic())
                        {
                            // Passes string.Empty, where the single-row action passes the entry's
                            // BatchId.
                            await mLogic.ChangeUserNotificationStatus(string.Empty);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай уншсан төлөвт орлоо", "Амжилттай.");

                        // Reloads instead of flagging rows locally, so the bulk read button's
                        // enabled state is recomputed from the fresh data in SetData.
                        LoadData();
                    }
                    catch (Exception e)
                    {
                        UserInterfaceUtils.ShowError(this, e, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                });
            };

            btnDelete.Click += delegate
            {
                UserInterfaceUtils.ShowQuestion(this, "Бүгдийг устгахдаа итгэлтэй байна уу?", "Асуулт", async delegate
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (AuthenticationLogic mLogic = new AuthenticationLogic())
                        {
                            // Same call the swipe delete uses, but with string.Empty instead of a
                            // BatchId.
                            await mLogic.ArchiveUserNotificationStatus(string.Empty);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай устгагдлаа", "Амжилттай.");

                        LoadData();
                    }
                    catch (Exception e)
                    {
                        UserInterfaceUtils.ShowError(this, e, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                });
            };

            // The empty catch also absorbs a click that arrives before any data loaded, when
            // mAdapter is still null.
            mList.ItemClick += delegate (object x, AdapterView.ItemClickEventArgs e)
            {
                try
                {
                    UserNotificationLog item = mAdapter[e.Position];

                    if (item == null) return;

                    // Everything PushNotificationActivity needs is passed as extras from the row,
                    // so that screen needs no fetch of its own to show the entry.
                    ActivityUtils.StartActivity<PushNotificationActivity>(this, new Dictionary<string, object> {
                        { "ImageUrl", item.Icon },
                        { "Title", item.Title },
                        { "Body", item.Body },
                        { "ActivityLink", item.ActivityLink },
                        { "Link", item.Url },
                        { "BatchId", item.BatchId },
                    });
                }
                catch { }
            };

            // This activity supplies both the swipe menu layout (Create) and the click handling
            // (OnMenuItemClick).
            mList.MenuCreator = this;
            mList.MenuItemClickListener = this;

            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            LoadData();
        }

        /// <summary>
        /// async void, so callers such as the bulk handlers do not wait for the reload to finish.
        /// If the fetch throws, SetData is skipped and the previous adapter stays on screen.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                mData = new List<UserNotificationLog>();

                using (AuthenticationLogic mLogic = new AuthenticationLogic())
                {
                    mData = await mLogic.GetUserNotificationLog();

                    SetData(mData);
                }
            }
            catch(Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Items are added in order, which fixes the index values OnMenuItemClick receives:
        /// openItem is 0 and deleteItem is 1.
        /// </summary>
        public void Create(SwipeMenu menu)
        {
            SwipeMenuItem deleteItem = new SwipeMenuItem(this)
            {
                Width = 200,
                Background = new ColorDrawable(Color.Transparent),
                IconRes = Resource.Drawable.ic_delete,
                SeperatorColor = new Color(Color.LightGray),
                Title = "Устгах",
                TitleColor = Color.Red,
                TitleSize = 12,
                IconColor = Color.ParseColor("#ff6666"),
                IconSize = 100
            };

            SwipeMenuItem openItem = new SwipeMenuItem(this)
            {
                Width = 200,
                Background = new ColorDrawable(Color.Transparent),
                IconRes = Resource.Drawable.ic_seen,
                Title = "Уншсан",
                TitleColor = Color.ParseColor("#43b1e0"),
                TitleSize = 12,
                IconColor = Color.ParseColor("#43b1e0"),
                IconSize = 100
            };
            menu.AddMenuItem(openItem);
            menu.AddMenuItem(deleteItem);
        }

        /// <summary>
        /// Reads the row from mAdapter by position before branching, so the row matches the list
        /// currently shown.
        /// </summary>
        public bool OnMenuItemClick(int position, SwipeMenu menu, int index)
        {
            try
            {
                // The actions below only start their async work, so this loading indicator closes
                // as soon as the branch returns; LoadData shows its own indicator during the
                // reload.
                UserInterfaceUtils.ShowLoading(this);

                UserNotificationLog mNotification = mAdapter[position];

                using (AuthenticationLogic mLogic = new AuthenticationLogic())
                {
                    void deleteAction()
                    {
                        UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async delegate
                        {
                            try
                            {
                                using (AuthenticationLogic mItemLogic = new AuthenticationLogic())
                                {
                                    await mItemLogic.ArchiveUserNotificationStatus(mNotification.BatchId);
                                }

                                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай усгагдлаа", "Амжилттай.");

                                // Captures the scroll state so the reload does not jump to the
                                // top. Example: first visible position 5, first child Top -30 and
                                // PaddingTop 10 give mIndex 5 and mTop -40.
                                mIndex = mList.FirstVisiblePosition;
                                var v = mList.GetChildAt(0);
                                // A null child means nothing is laid out, so the offset falls back
                                // to 0.
                                mTop = (v == null) ? 0 : (v.Top - mList.PaddingTop);

                                LoadData();
                            }
                            catch (Exception ex)
                            {
                                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                            }
                        });
                        return;
                    };

                    void openAction()
                    {
                        AsyncUtils.RunAsync(async delegate
                        {
                            try
                            {
                                using (AuthenticationLogic mItemLogic = new AuthenticationLogic())
                                {
                                    await mItemLogic.ChangeUserNotificationStatus(mNotification.BatchId);
                                }

                                // Captured after the await, so it reflects any scrolling done
                                // while the request ran.
                                mIndex = mList.FirstVisiblePosition;
                                var v = mList.GetChildAt(0);
                                mTop = (v == null) ? 0 : (v.Top - mList.PaddingTop);

                                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай уншсан төлөвт орлоо", "Амжилттай.");

                                LoadData();
                            }
                            catch (Exception ex)
                            {
                                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                            }
                        });

                        return;
                    };

                    // Index 1 is the delete item and index 0 the read item, matching the order in
                    // Create.
                    if (index == 1)
                    {
                        deleteAction();
                    }
                    else if (index == 0 && mNotification.IsSeen != "Y")
                    {
                        openAction();
                    }
                }
            }
            catch(Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }

            return false;
        }

        private void SetData(List<UserNotificationLog> res)
        {
            try
            {
                // A null result and an empty list both fall through to the empty-state branch.
                if (res != null && res.Count > 0)
                {
                    // Posted to the UI thread because this can run after an await in LoadData.
                    RunOnUiThread(() =>
                    {
                        // Sorts a new list by CreatedDate, newest first, without reordering res.
                        mAdapter = new UserNotificationListAdapter(this, res.OrderByDescending(x => x.CreatedDate).ToList());

                        mList.Visibility = ViewStates.Visible;
                        mImageNull.Visibility = ViewStates.Gone;
                        mList.Adapter = mAdapter;
                        mAdapter.NotifyDataSetChanged();

                        // Restores the saved position; with the initial 0 and 0 the list starts at
                        // its top.
                        mList.SetSelectionFromTop(mIndex, mTop);
                        
                        btnDelete.Enabled = true;
                        // Mark all read stays enabled only while at least one entry has IsSeen
                        // other than "Y". For example, three entries all "Y" disable it.
                        btnRead.Enabled = res.Any(i => i.IsSeen != "Y");
                    });
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        mImageNull.Visibility = ViewStates.Visible;
                        mList.Visibility = ViewStates.Gone;

                        // With no entries both bulk buttons are disabled.
                        btnDelete.Enabled = btnRead.Enabled = false;
                    });
                }
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
        }
    }
}

/*
 * Serves the hotel mobile screens by fetching and saving hotel data. Most methods build an
 * anonymous object that holds the call's arguments and ApplicationController.DbConnectionInfo,
 * serialize it to JSON, and post it to a "Hotel" action through a new ServiceProxy. On success
 * they deserialize response.Content into the return type, and on failure they throw an Exception
 * carrying response.Message. Dashboard and room-list methods instead run the base class's Query
 * with named database parameters and map the returned tables with DataSetUtils. GetRoomTotalAmount
 * prices a stay locally: it walks the nights from EachDay, and for each night GetPriceChanelRoom
 * picks a price row and checks its season window, which CreateDateByMonthDay builds. No state is
 * kept between calls, but many methods read ApplicationController.CurrentUser, so a user must be
 * set before they run.
 */
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.HotelMobile.Entity.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Utils;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SolmeVik.FENVOTRO.BusinessLogic;

namespace SolmeVik.HotelMobile.BusinessLogic
{
    /// <summary>
    /// Holds no fields of its own, so separate calls share nothing. GetAll and Query, called below
    /// without a receiver, come through the GenericBusinessLogic base.
    /// </summary>
    public class HotelMobileBusinessLogic : GenericBusinessLogic
    {
        #region GetHouseKeepingList

        /// <summary>
        /// Fetches the rooms for one housekeeping status string from the "GetHouseKeepingList"
        /// action. The status is passed through unchanged, so an empty or unknown value is handled
        /// by the server, not here.
        /// </summary>
        public async Task<List<RoomView>> GetHouseKeepingList(string houseKeepingStatus)
        {
            // Each call creates its own proxy, so no connection or request state is carried over
            // from an earlier call.
            ServiceProxy serviceProxy = new ServiceProxy();

            // The JSON keys come from the anonymous member names ("connectionInfo",
            // "houseKeepingStatus"). Renaming the method parameter therefore renames the key the
            // server receives.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                houseKeepingStatus
            });

            // The first two arguments name the service and the action. The remaining arguments are
            // passed unchanged by every method in this class.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetHouseKeepingList", parameters, null, false);

            // Only the Success flag is checked. Content is read only on the success branch, and
            // Message only on the failure branch.
            if (response.Success)
            {
                // If the server returns the JSON literal null, DeserializeObject yields null, and
                // that null is what the caller gets back.
                List<RoomView> rooms =
                    JsonConvert.DeserializeObject<List<RoomView>>(response.Content);

                // The list is already built at this point. The task only hands the same list
                // object back to the caller through the thread pool.
                return await Task.Run(() =>
                {
                    return rooms;
                });
            }
            else
            {
                // Every server-side failure surfaces as a plain System.Exception. A caller can
                // tell failures apart only by the message text.
                throw new Exception(response.Message);
            }
        }
        #endregion GetHouseKeepingList

        #region GetRoomDashboard

        /// <summary>
        /// Asks the "GetRoomDashboard" action for the rooms matching one block and one room status.
        /// Both ids are sent as JSON numbers, and any value, including 0, is passed straight
        /// through.
        /// </summary>
        public async Task<List<RoomView>> GetRoomDashboard(long blockPkId, long roomStatusPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                blockPkId,
                roomStatusPkId
            });

            // Uses the same success and failure contract as GetHouseKeepingList: the content is
            // deserialized into RoomView items only when Success is true.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetRoomDashboard", parameters, null, false);

            if (response.Success)
            {
                List<RoomView> rooms =
                    JsonConvert.DeserializeObject<List<RoomView>>(response.Content);

                // Returns the list built above without changing it.
                return await Task.Run(() =>
                {
                    return rooms;
                });
            }
            else
            {
                // The server message becomes the exception text, so screens that show ex.Message
                // display the server's wording.
                throw new Exception(response.Message);
            }
        }
        #endregion GetRoomDashboard

        #region GetCheckInInfo

        /// <summary>
        /// Reads the check-in data for one room as a GenericObjectSet. How that set is shaped is
        /// decided by the server's JSON, not by this method.
        /// </summary>
        public async Task<GenericObjectSet> GetCheckinInfo(long roomPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                roomPkId
            });

            // Only roomPkId and the connection info are sent. Nothing about the current user is
            // included in this request.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetCheckinInfo", parameters, null, false);

            if (response.Success)
            {
                // DeserializeObject maps the JSON onto GenericObjectSet by property name. JSON
                // members with no matching property are ignored under Newtonsoft's default
                // settings.
                GenericObjectSet ticket =
                    JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);

                return await Task.Run(() =>
                {
                    return ticket;
                });
            }
            else
            {
                // A failure here stops the check-in screen from getting any partial data, because
                // nothing is returned on this branch.
                throw new Exception(response.Message);
            }
        }
        #endregion GetCheckInInfo
        #region GetServiceDetail

        /// <summary>
        /// Lists the service documents of one check-in header, narrowed by a serviceType string
        /// that is forwarded as is.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetServiceDetail(long checkInHeaderPkId, string serviceType)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                checkInHeaderPkId,
                serviceType
            });

            // Posts to "GetServiceDetail". Any filtering by serviceType happens on the server, not
            // in this method.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetServiceDetail", parameters, null, false);

            if (response.Success)
            {
                List<ServiceDocumentListModel> serviceDetail =
                    JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

                // Returns the deserialized list unchanged.
                return await Task.Run(() =>
                {
                    return serviceDetail;
                });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        #endregion GetServiceDetail

        #region GetHouseKeepingInfo

        /// <summary>
        /// Yields each calendar day from from.Date up to but not including thru.Date, so it counts
        /// nights rather than days. For example, from 10 Mar 14:00 to 13 Mar 11:00 yields 10, 11
        /// and 12 Mar, three nights, with the times dropped. If thru falls on or before from's date
        /// it yields nothing. Because it is an iterator, nothing runs until the caller enumerates
        /// it.
        /// </summary>
        public IEnumerable<DateTime> EachDay(DateTime from, DateTime thru)
        {
            // Both sides are compared by date only, so the time of day on thru cannot add or
            // remove a night.
            for (DateTime day = from.Date; day.Date < thru.Date; day = day.AddDays(1))
            {
                yield return day;
            }
        }

        /// <summary>
        /// Reads housekeeping entries for one room and one user over a date range. The server
        /// applies the range; this method does not trim or check beginDate against endDate.
        /// </summary>
        public async Task<List<HouseKeepingInfoModel>> GetHouseKeepingInfo(DateTime beginDate, DateTime endDate, long roomPkId, long userPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                userPkId
            });

            // The action name carries a "Mobile" suffix that the method name does not, so a search
            // by method name will not find the server action.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetHouseKeepingInfoMobile", parameters, null, false);
            // Failure is checked before anything is deserialized, so Content is never parsed from
            // a failed response.
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Once the failure branch has thrown, Content is expected to hold a JSON array of
            // HouseKeepingInfoModel items.
            List<HouseKeepingInfoModel> scheduleExpense = JsonConvert.DeserializeObject<List<HouseKeepingInfoModel>>(response.Content);

            return await Task.Run(() =>
            {
                return scheduleExpense;
            });
        }

        #endregion GetHouseKeepingInfo

        #region GetBookingDocumentList

        /// <summary>
        /// Searches booking documents by check-in and check-out ranges plus several id filters. The
        /// id filters are passed as strings, in whatever format the server expects, and
        /// approveStatus is forwarded unchanged.
        /// </summary>
        public async Task<List<BookingDocumentListModel>> GetBookingDocumentList(DateTime checkInBeginDate, DateTime checkInEndDate,
            DateTime checkOutBeginDate, DateTime checkOutEndDate, string roomPkIds, string roomTypePkIds, string customerPkIds,
            string hotelBlockPkIds, string hotelFloorPkIds, string groupPkIds, string locationPkIds, string approveStatus)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // Besides the caller's filters, the current user's PkId is added as userPkId. A
            // current user must therefore be set before this method is called.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                checkInBeginDate,
                checkInEndDate,
                checkOutBeginDate,
                checkOutEndDate,
                roomPkIds,
                roomTypePkIds,
                customerPkIds,
                hotelBlockPkIds,
                hotelFloorPkIds,
                groupPkIds,
                locationPkIds,
                approveStatus,
                userPkId = ApplicationController.CurrentUser.PkId
            });

            // All thirteen filter values travel in one request. Nothing is filtered on the client
            // after the response arrives.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetBookingDocumentList", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Each element of the returned array becomes one BookingDocumentListModel.
            List<BookingDocumentListModel> bookingList = JsonConvert.DeserializeObject<List<BookingDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return bookingList;
            });
        }
        #endregion GetBookingDocumentList
        #region GetBookingHeaderList

        /// <summary>
        /// Loads the booking headers that belong to one booking document.
        /// </summary>
        public async Task<List<BookingHeader>> GetBookingHeaderByDocumentPkId(long documentPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                documentPkId
            });

            // The action is keyed by document id alone and sends no user id, unlike the booking
            // list search.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetBookingHeaderByDocumentPkId", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // One document can map to several headers, so the result is a list even when it holds
            // a single item.
            List<BookingHeader> bookingRoomList = JsonConvert.DeserializeObject<List<BookingHeader>>(response.Content);

            return await Task.Run(() =>
            {
                return bookingRoomList;
            });
        }
        #endregion GetBookingHeaderList

        #region GetBookingGuestLineList
        /// <summary>
        /// Loads the guest lines of one booking document, keyed by the same documentPkId as the
        /// header lookup.
        /// </summary>
        public async Task<List<BookingLine>> GetBookingGuestLine(long documentPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                documentPkId
            });

            // Guest lines and headers come from separate actions. A screen that needs both makes
            // two round trips.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetBookingGuestLine", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Deserializes into BookingLine entities, not into a view model.
            List<BookingLine> bookingGuestList = JsonConvert.DeserializeObject<List<BookingLine>>(response.Content);

            return await Task.Run(() =>
            {
                return bookingGuestList;
            });
        }

        #endregion GetBookingGuestLineList

        #region GetRoomTotalAmount
        /// <summary>
        /// Prices a stay for one price policy and room type, and covers extra beds, extra guests
        /// and an optional half-room charge. Worked example: a stay from the 1st to the 4th with no
        /// matching price rows and room.Price 100 gives 300 for three nights. One guest line from
        /// the 2nd to the 4th with AddPersonPrice 20 adds 40. With hasHalfRoomPrice YES, a
        /// HalfRoomPrice of 50 and an AddPersonHalfRoomPrice of 10 add 60. The result is a
        /// TotalAmount of 400.
        /// </summary>
        public async Task<CalculateAmountModel> GetRoomTotalAmount<T, T1>(long pricePolicePkId,
            DateTime beginDate, DateTime endDate, long roomTypePkId,
            RoomView room, RoomType roomType, List<T> isAddBed, List<T1> isAddGuest, string hasHalfRoomPrice)
            where T : ICalculateView
            where T1 : ICalculateView
        {
            // priceListRoom is overwritten before every use. Its starting value is never read.
            List<PriceChanelRoom> priceListRooms = new List<PriceChanelRoom>();
            PriceChanelRoom priceListRoom = new PriceChanelRoom();
            // Every component starts at zero, so a part whose price lookups all fall through
            // leaves zero in the result.
            decimal roomPrice = 0, addBedPrice = 0, addPersonPrice = 0, halfRoomPrice = 0, halfRoomAddPersonPrice = 0;

            // Loads every PriceChanelRoom row through the base GetAll and then narrows them in
            // memory, not in the query.
            List<PriceChanelRoom> priceChanelRooms = await GetAll<PriceChanelRoom>("", "");
            // Keeps rows of this policy and room type that begin on or before the check-in date,
            // newest first. A row that begins on a later night of the stay is excluded for every
            // night.
            priceListRooms = priceChanelRooms
                .Where(a => a.PricePolicePkId == pricePolicePkId &&
                a.BeginDate <= beginDate.Date &&
                a.RoomTypePkId == roomTypePkId)
                .OrderByDescending(a => a.BeginDate)
                .ToList();

            // Uses one iteration per night from EachDay, so the check-out day itself is not
            // charged as a room night.
            foreach (DateTime date in EachDay(beginDate, endDate))
            {
                // Re-selects a row for each night, because the weekday and season of each night
                // can change which price applies.
                priceListRoom = await GetPriceChanelRoom(priceListRooms, date, beginDate, endDate);
                // A null row or a row with PkId 0 counts as "no price row", and pricing then falls
                // back to the room and the room type.
                if (priceListRoom != null && priceListRoom.PkId > 0)
                {
                    roomPrice += priceListRoom.RoomPrice;
                }
                else if (room != null)
                {
                    // The room's own price takes precedence over its type's price. If both room
                    // and roomType are null, the night adds nothing.
                    roomPrice += room.Price;
                }
                else if (roomType != null)
                {
                    roomPrice += roomType.Price;
                }
            }

            // Each extra-bed line is priced over its own CheckInDate to CheckOutDate nights, not
            // the whole stay. isAddBed must not be null, because foreach over null throws
            // NullReferenceException.
            foreach (T isAddBedLine in isAddBed)
            {
                foreach (DateTime date in EachDay(isAddBedLine.CheckInDate, isAddBedLine.CheckOutDate))
                {
                    // Only the night's date affects which row is chosen here. The stay's dates are
                    // passed along unchanged.
                    priceListRoom = await GetPriceChanelRoom(priceListRooms, date, beginDate, endDate);
                    if (priceListRoom != null && priceListRoom.PkId > 0)
                    {
                        // Uses the row's BedAddPrice. The fallbacks below use the AddBedPrice of
                        // the room, or else of the room type.
                        addBedPrice += priceListRoom.BedAddPrice;
                    }
                    else if (room != null)
                    {
                        addBedPrice += room.AddBedPrice;
                    }
                    else if (roomType != null)
                    {
                        addBedPrice += roomType.AddBedPrice;
                    }
                }
            }

            // Each extra-guest line is priced over its own nights, in the same way as the bed
            // lines. isAddGuest must also be non-null.
            foreach (T1 line in isAddGuest)
            {
                foreach (DateTime date in EachDay(line.CheckInDate, line.CheckOutDate))
                {
                    priceListRoom = await GetPriceChanelRoom(priceListRooms, date, beginDate, endDate);
                    if (priceListRoom != null && priceListRoom.PkId > 0)
                    {
                        // Uses the row's GuestAddPrice. The fallbacks use AddPersonPrice, and
                        // these amounts later join RoomAmount, not a separate field.
                        addPersonPrice += priceListRoom.GuestAddPrice;
                    }
                    else if (room != null)
                    {
                        addPersonPrice += room.AddPersonPrice;
                    }
                    else if (roomType != null)
                    {
                        addPersonPrice += roomType.AddPersonPrice;
                    }
                }

                // When half-room pricing is on, each guest line adds one surcharge on top of its
                // nightly charges. The surcharge is priced on that line's check-out date.
                if (hasHalfRoomPrice == EntityStatus.YES)
                {
                    // Uses the guest's CheckOutDate as the price date, the day the half-room use
                    // falls on.
                    priceListRoom = await GetPriceChanelRoom(priceListRooms, line.CheckOutDate, beginDate, endDate);
                    if (priceListRoom != null && priceListRoom.PkId > 0)
                    {
                        halfRoomAddPersonPrice += priceListRoom.AddPersonHalfRoomPrice;
                    }
                    else if (room != null)
                    {
                        halfRoomAddPersonPrice += room.AddPersonHalfRoomPrice;
                    }
                    else if (roomType != null)
                    {
                        halfRoomAddPersonPrice += roomType.AddPersonHalfRoomPrice;
                    }
                }
            }

            // The room's half-room charge is taken once per stay, priced on endDate. It is
            // assigned rather than added, so it cannot double up.
            if (hasHalfRoomPrice == EntityStatus.YES)
            { 
                // endDate is the check-out day. EachDay excludes that day from the nightly loop,
                // so only this step prices it.
                priceListRoom = await GetPriceChanelRoom(priceListRooms, endDate, beginDate, endDate);
                if (priceListRoom != null && priceListRoom.PkId > 0)
                {
                    halfRoomPrice = priceListRoom.HalfRoomPrice;
                }
                else if (room != null)
                {
                    halfRoomPrice = room.HalfRoomPrice;
                }
                else if (roomType != null)
                {
                    halfRoomPrice = roomType.HalfRoomPrice;
                }
            }

            // Extra-guest money is folded into RoomAmount, and the two half-room parts are
            // combined. TotalAmount is the sum of the three reported amounts.
            return new CalculateAmountModel
            {
                RoomAmount = roomPrice + addPersonPrice,
                AdditionalBedAmount = addBedPrice,
                HalfRoomAmount = halfRoomPrice + halfRoomAddPersonPrice,
                TotalAmount = (roomPrice + addPersonPrice) + addBedPrice + (halfRoomPrice + halfRoomAddPersonPrice)
            };
        }

        /// <summary>
        /// Turns a season's month and day bounds into concrete dates under the keys "BeginDate" and
        /// "EndDate", anchored on the current year from the local clock. A month outside 1 to 12
        /// makes DaysInMonth throw ArgumentOutOfRangeException.
        /// </summary>
        public Dictionary<string, DateTime> CreateDateByMonthDay(int beginMonth, int beginDay, int endMonth, int endDay)
        {
            // The year comes from DateTime.Now, so the same season yields different dates in
            // different years.
            int year = DateTime.Now.Year;
            Dictionary<string, DateTime> dateByMonthDay = new Dictionary<string, DateTime>();

            // Uses the month lengths of the current year, which include 29 days for February in a
            // leap year.
            int endMonthDaysInMonth = DateTime.DaysInMonth(year, endMonth);
            int beginMonthDaysInMonth = DateTime.DaysInMonth(year, beginMonth);
            // Clamps an over-long day to the month's last day. For example, an end of 31 April
            // becomes 30 April.
            if (endMonthDaysInMonth < endDay)
                endDay = endMonthDaysInMonth;

            if (beginMonthDaysInMonth < beginDay)
                beginDay = beginMonthDaysInMonth;
            //istenilen atalogdaki ayları eklemek icin.Yıl değişiyorsa onu dikkate alıyor.Aynı yıl içindeyse aynı yıl dönderiyor.
            if (beginMonth > endMonth)
            {
                // Covers a season that wraps the new year. For example, November 1 to March 31
                // becomes 1 Nov of the previous year through 31 Mar of this year.
                dateByMonthDay.Add("BeginDate", new DateTime(year - 1, beginMonth, beginDay).Date);
                dateByMonthDay.Add("EndDate", new DateTime(year, endMonth, endDay).Date);
            }
            else
            {
                // When the season does not wrap, both bounds fall in the current year.
                dateByMonthDay.Add("BeginDate", new DateTime(year, beginMonth, beginDay).Date);
                dateByMonthDay.Add("EndDate", new DateTime(year, endMonth, endDay).Date);
            }

            return dateByMonthDay;
        }

        /// <summary>
        /// Chooses the price row for one night. A row whose DayOfWeek text names that weekday is
        /// preferred; otherwise a row without a weekday is used, and within each group the latest
        /// BeginDate wins. The returned row can be null when there is no candidate, or when the
        /// chosen row's season does not cover priceDate. In that case the caller falls back to room
        /// prices and does not try the next row. The weekday match tests whether the text contains
        /// the English name from DayOfWeek.ToString(), such as "Friday", so a value like
        /// "Monday,Friday" matches both days.
        /// </summary>
        public async Task<PriceChanelRoom> GetPriceChanelRoom(List<PriceChanelRoom> priceListRooms, DateTime priceDate, DateTime beginDate, DateTime endDate)
        {
            //gunlere gore fiyat.
            PriceChanelRoom priceListRoom = priceListRooms
                .Where(a => !string.IsNullOrEmpty(a.DayOfWeek) && a.DayOfWeek.Contains(priceDate.DayOfWeek.ToString()))
                .OrderByDescending(a => a.BeginDate)
                .FirstOrDefault();

            //gunlere gore fiyat yoksa.diger fiatlar.
            if (priceListRoom == null)
            {
                // This fallback runs only when no weekday row matched, so a weekday row always
                // wins over a general row, whatever their dates.
                priceListRoom = priceListRooms
                  .Where(a => string.IsNullOrEmpty(a.DayOfWeek))
                  .OrderByDescending(a => a.BeginDate)
                  .FirstOrDefault();
            }

            if (priceListRoom != null)
            {
                // A SeasonPkId above zero marks a row that applies only inside its season's month
                // and day window.
                if (priceListRoom.SeasonPkId > 0)
                {
                    // Loads every Season through GetAll on each call that reaches a seasonal row,
                    // so a long stay causes one load per such night.
                    List<Season> seasons = await GetAll<Season>("", "");

                    //belirli aylarda gecerli fiyat.
                    Season season = seasons.Where(a => a.PkId == priceListRoom.SeasonPkId).SingleOrDefault();
                    // Expects exactly one season with this PkId. SingleOrDefault throws
                    // InvalidOperationException if the id appears twice.
                    Dictionary<string, DateTime> dateByMonthDay = CreateDateByMonthDay(season.BeginMonth,
                        season.BeginDay, season.EndMonth, season.EndDay);

                    if (dateByMonthDay == null)
                        return null;

                    // When the night falls outside the window, null is returned, so this seasonal
                    // row is not applied to that night.
                    if (dateByMonthDay["BeginDate"].Date > priceDate.Date
                        || dateByMonthDay["EndDate"].Date < priceDate.Date)
                    {
                        return null;
                    }

                    // Writes the season's start into the row object itself. That object is an
                    // element of the caller's list, so later calls for other nights order rows
                    // using this changed BeginDate.
                    priceListRoom.BeginDate = dateByMonthDay["BeginDate"].Date;
                }
            }

            return priceListRoom;
        }

        #endregion GetRoomTotalAmount

        #region GetDiscountTemplate
        /// <summary>
        /// Asks the "GetDiscountTemplate" action for the discounts that apply to a stay's dates,
        /// room, room type, services, location, block, customer and group. Service ids are passed
        /// as one string.
        /// </summary>
        public async Task<Dictionary<string, object>> GetDiscountTemplate(DateTime beginDate, DateTime endDate, long roomPkId,
            long roomTypePkId, string servicePkIds, long locationPkId, long blockPkId, long customerPkId, long groupPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                roomTypePkId,
                servicePkIds,
                locationPkId,
                blockPkId,
                customerPkId,
                groupPkId
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetDiscountTemplate", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Deserializes into a Dictionary<string, object>. Newtonsoft leaves nested objects and
            // arrays as JObject and JArray values, so callers must convert them before use.
            Dictionary<string, object> discountModel = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Content);

            return await Task.Run(() =>
            {
                return discountModel;
            });
        }
        #endregion GetDiscountTemplate

        #region GetServiceAmountList

        /// <summary>
        /// Reads a check-in's service charge lines through the base GetAll and filters them in
        /// memory. Lines whose ServiceType is "RoomServiceCharge" or "ServiceCharge" are always
        /// dropped.
        /// </summary>
        public async Task<List<ServiceAmountLine>> GetServiceAmountList(long checkInHeaderPkId, string serviceType="")
        {
            List<ServiceAmountLine> serviceAmounts = (await GetAll<ServiceAmountLine>("", ""))
                .Where(a => a.CheckInHeaderPkId == checkInHeaderPkId && a.ServiceType != "RoomServiceCharge" && a.ServiceType != "ServiceCharge").ToList();

            // "NotRestaurant" removes restaurant lines, and "Restaurant" keeps only them. Any
            // other value, including the default empty string, returns every remaining line. The
            // comparisons are exact and case-sensitive.
            if (serviceType == "NotRestaurant")
            {
                serviceAmounts = serviceAmounts.Where(a => a.ServiceType != "Restaurant").ToList();
            }
            else if (serviceType == "Restaurant")
            {
                serviceAmounts = serviceAmounts.Where(a => a.ServiceType == "Restaurant").ToList();
            }

            return serviceAmounts;
        }
        #endregion GetServiceAmountList

        #region GetCheckOutPaidAmount
        /// <summary>
        /// Asks the server for the amount already paid for a room's check-in over the given dates,
        /// returned as a single decimal.
        /// </summary>
        public async Task<decimal> GetCheckOutPaidAmount(long roomPkId, long checkInHeaderPkId, DateTime checkInDate, DateTime checkOutDate)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                roomPkId,
                checkInHeaderPkId,
                checkInDate,
                checkOutDate
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetCheckOutPaidAmount", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Content must be a JSON number that fits a decimal, or deserialization throws.
            decimal checkOutPaidAmount = JsonConvert.DeserializeObject<decimal>(response.Content);

            return await Task.Run(() =>
            {
                return checkOutPaidAmount;
            });
        }

        #endregion GetCheckOutPaidAmount

        #region GetCheckOutInfo
        /// <summary>
        /// Requests the check-out figures for a room. The discount settings, flags and the current
        /// voucher lines are sent along so the server can apply them. The two trailing optional
        /// strings default to null and are still included in the payload object.
        /// </summary>
        public async Task<Dictionary<string, object>> GetCheckOutInfo(long roomPkId, string hasHalfRoomPrice, decimal roomDiscount,
            decimal serviceDiscount, string discountType, decimal cardDiscountPercent, string isCalc, List<SaleVoucherLine> voucherLines,
            string isExpense, string isFreeVatCheckIn = null, string vatFreeVatpsCategory = null)                        
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // The voucherLines list is serialized in full inside the request, so large lists make
            // large requests.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                roomPkId,
                hasHalfRoomPrice,
                roomDiscount,
                serviceDiscount,
                discountType,
                cardDiscountPercent,
                isCalc,
                voucherLines,
                isExpense,
                isFreeVatCheckIn,
                vatFreeVatpsCategory
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetCheckOutInfo", parameters, null, false);

            if (response.Success)
            {
                // The response is read as a serialized DataSet, not as typed entities.
                DataSet dataSet = JsonConvert.DeserializeObject<DataSet>(response.Content);

                return await Task.Run(() =>
                {
                    // The type list tells DataSetUtils.ToList which entity types to build from the
                    // data set. The result is cast to Dictionary<string, object>, so any other
                    // result type would throw InvalidCastException.
                    return (Dictionary<string, object>)DataSetUtils.ToList(new List<Type>
                     {
                       typeof(CheckInHeader),
                        typeof(CheckInGuestLine),
                        typeof(SaleVoucherLine)
                     }, dataSet, true);
                });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        #endregion GetCheckOutInfo

        #region GetPaidAmount
        /// <summary>
        /// Reads how much has been paid against a check-in, booking document and room, deserialized
        /// into a PaidPaymentModel.
        /// </summary>
        public async Task<PaidPaymentModel> GetPaidAmount(long checkInHeaderPkId, long bookingDocumentPkId, long roomPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                checkInHeaderPkId,
                bookingDocumentPkId,
                roomPkId
            });

            // All three ids are sent even when some are zero, and the server decides which of them
            // apply.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetPaidAmount", parameters, null, false);

            if (response.Success)
            {
                PaidPaymentModel model =
                    JsonConvert.DeserializeObject<PaidPaymentModel>(response.Content);

                return await Task.Run(() =>
                {
                    return model;
                });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        #endregion GetPaidAmount

         

        #region GetMinibarListMobile
        /// <summary>
        /// Lists the minibar documents for a room over a date range from the "GetMinibarListMobile"
        /// action.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetMinibarListMobile(DateTime beginDate, DateTime endDate, long roomPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // A user whose Id is exactly "Admin" sends an empty userPkId, and everyone else sends
            // their PkId as text. Both branches are strings because a conditional expression needs
            // a single type.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetMinibarListMobile", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Each element of the returned array is mapped onto ServiceDocumentListModel, the same
            // model the other service lists use.
            List<ServiceDocumentListModel> product = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return product;
            });
        }
        #endregion GetMinibarListMobile

        #region GetMinibarListMobileByItem
        /// <summary>
        /// Like the minibar list, but narrowed to one item. The item filter is applied by the
        /// server.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetMinibarListMobileByItem(DateTime beginDate, DateTime endDate, long roomPkId, long itemPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                itemPkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            // The same Admin rule for userPkId applies here as in the unfiltered minibar list.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetMinibarListMobileByItem", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> product = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return product;
            });
        }
        #endregion GetMinibarListMobileByItem

        #region GetRoomServiceListMobile
        /// <summary>
        /// Lists room-service documents for a room and date range. hotelServicePkId defaults to 0
        /// and is always sent, including when it keeps that default.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetRoomServiceListMobile(DateTime beginDate, DateTime endDate,
            long roomPkId, long hotelServicePkId = 0)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                hotelServicePkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            // The server receives the same Admin-dependent userPkId text as in the minibar lists.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetRoomServiceListMobile", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> product =
                JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return product;
            });
        }
        #endregion GetRoomServiceListMobile

        #region GetRoomServiceListMobileByService
        /// <summary>
        /// Lists room-service documents narrowed to one service. The narrowing uses a parameter
        /// named servicePkId, not hotelServicePkId.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetRoomServiceListMobileByService(DateTime beginDate, DateTime endDate,
            long roomPkId, long servicePkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                servicePkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            // Apart from the action name and the servicePkId key, the payload matches
            // GetRoomServiceListMobile.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetRoomServiceListMobileByService", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> product =
                JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return product;
            });
        }
        #endregion GetRoomServiceListMobileByService
                      
        #region GetLaundryListMobile
        /// <summary>
        /// Lists laundry documents for a room over a date range, with the same Admin-dependent
        /// userPkId.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetLaundryListMobile(DateTime beginDate, DateTime endDate,
            long roomPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            // Uses the same success and failure contract as the other list calls.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetLaundryListMobile", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> laundryList = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return laundryList;
            });
        }
        #endregion GetLaundryListMobile

        #region GetLaundryListMobileByService
        /// <summary>
        /// Lists laundry documents narrowed to one service.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetLaundryListMobileByService(DateTime beginDate, DateTime endDate,
            long roomPkId, long servicePkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                roomPkId,
                servicePkId,
                userPkId = ApplicationController.CurrentUser.Id == "Admin" ? "" : ApplicationController.CurrentUser.PkId.ToString() + ""
            });

            // The action is "GetLaundryListByService", without the "Mobile" part that appears in
            // the method name.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetLaundryListByService", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> laundryList = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return laundryList;
            });
        }
        #endregion GetLaundryListMobileByService

        #region GetMinibarServiceReport
        /// <summary>
        /// Runs the minibar report for a location and item over a date range.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetMinibarServiceReport(DateTime beginDate, DateTime endDate,
            long locationPkId, long itemPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // Reports send userPkId as the numeric PkId with no Admin exception, unlike the
            // per-room lists above.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                locationPkId,
                itemPkId,
                userPkId = ApplicationController.CurrentUser.PkId
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetMinibarServiceReport", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            // Report rows use the same ServiceDocumentListModel as the per-room lists.
            List<ServiceDocumentListModel> minibarServiceList = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return minibarServiceList;
            });
        }
        #endregion GetMinibarServiceReport
        #region GetLaundryServiceReport
        /// <summary>
        /// Runs the laundry report for a location and hotel service over a date range, with the
        /// same numeric userPkId.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetLaundryServiceReport(DateTime beginDate, DateTime endDate,
            long locationPkId, long hotelServicePkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                locationPkId,
                hotelServicePkId,
                userPkId = ApplicationController.CurrentUser.PkId
            });

            // The server filters by locationPkId and hotelServicePkId as sent. A value of 0 is
            // passed through unchanged.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetLaundryServiceReport", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> laundryServiceList = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return laundryServiceList;
            });
        }
        #endregion GetLaundryServiceReport
        #region GetHotelServiceReport
        /// <summary>
        /// Runs the general hotel-service report with the same parameters as the laundry report.
        /// </summary>
        public async Task<List<ServiceDocumentListModel>> GetHotelServiceReport(DateTime beginDate, DateTime endDate,
            long locationPkId, long hotelServicePkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                beginDate,
                endDate,
                locationPkId,
                hotelServicePkId,
                userPkId = ApplicationController.CurrentUser.PkId
            });

            // Only the action name separates this call from the laundry report.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetHotelServiceReport", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }

            List<ServiceDocumentListModel> minibarServiceList = JsonConvert.DeserializeObject<List<ServiceDocumentListModel>>(response.Content);

            return await Task.Run(() =>
            {
                return minibarServiceList;
            });
        }
        #endregion GetHotelServiceReport

        #region GetMinibarServiceDashboard

        /// <summary>
        /// Builds the minibar dashboard from a direct Query, not a service call. The location and
        /// room id strings are sent with the table type name "dbo.KeyTypeTable", and the query must
        /// return at least three tables.
        /// </summary>
        public async Task<Dictionary<string, object>> GetMinibarServiceDashboard(DateTime beginDate, DateTime endDate,
            string locationPkIds = "", string roomPkIds = "")
        {
            // The named query takes the date range, the two id lists and the current user's PkId.
            // An empty id string is sent as it is.
            DataSet dataSet = await Query("GetMinibarDashboardMobile", new[]
            {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId},
            });

            // Reads table 0 as document rows. Asking for a table index the DataSet does not have
            // throws IndexOutOfRangeException.
            List<ServiceDocumentListModel> minibarList =
            DataSetUtils.DataTableToList<ServiceDocumentListModel>(dataSet.Tables[0]).ToList();

            // Tables 1 and 2 hold two different dashboard shapes, read in this fixed order.
            List<DashboardModel> dashboardModels =
            DataSetUtils.DataTableToList<DashboardModel>(dataSet.Tables[1]).ToList();

            List<DashboardModel1> dashboardModel1s =
            DataSetUtils.DataTableToList<DashboardModel1>(dataSet.Tables[2]).ToList();

            // Callers look up the results by these fixed keys, which match the model type names.
            return new Dictionary<string, object>
            {
                { "ServiceDocumentListModel", minibarList },
                { "DashboardModel", dashboardModels },
                { "DashboardModel1", dashboardModel1s },
            };
        }

        #endregion GetMinibarServiceDashboard

        #region GetLaundryServiceDashboard

        /// <summary>
        /// Produces the same three-table dashboard for laundry, from its own named query.
        /// </summary>
        public async Task<Dictionary<string, object>> GetLaundryServiceDashboard(DateTime beginDate, DateTime endDate,
          string locationPkIds = "", string roomPkIds = "")
        {
            DataSet dataSet = await Query("GetLaundryDashboardMobile", new[]
            {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId},
            });

            // The three tables are read in the same positions as in the minibar dashboard, so the
            // query must keep that order.
            List<ServiceDocumentListModel> minibarList =
            DataSetUtils.DataTableToList<ServiceDocumentListModel>(dataSet.Tables[0]).ToList();

            List<DashboardModel> dashboardModels =
            DataSetUtils.DataTableToList<DashboardModel>(dataSet.Tables[1]).ToList();

            List<DashboardModel1> dashboardModel1s =
            DataSetUtils.DataTableToList<DashboardModel1>(dataSet.Tables[2]).ToList();

            // The keys match the minibar dashboard, so one screen can read either result.
            return new Dictionary<string, object>
            {
                { "ServiceDocumentListModel", minibarList },
                { "DashboardModel", dashboardModels },
                { "DashboardModel1", dashboardModel1s },
            };
        }

        #endregion GetLaundryServiceDashboard

        #region GetRoomServiceDashboard

        /// <summary>
        /// Produces the same three-table dashboard for room service.
        /// </summary>
        public async Task<Dictionary<string, object>> GetRoomServiceDashboard(DateTime beginDate, DateTime endDate,
          string locationPkIds = "", string roomPkIds = "")
        {
            DataSet dataSet = await Query("GetRoomServiceDashboardMobile", new[]
           {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId},
            });

            // Expects the same table layout as the other service dashboards.
            List<ServiceDocumentListModel> minibarList =
            DataSetUtils.DataTableToList<ServiceDocumentListModel>(dataSet.Tables[0]).ToList();

            List<DashboardModel> dashboardModels =
            DataSetUtils.DataTableToList<DashboardModel>(dataSet.Tables[1]).ToList();

            List<DashboardModel1> dashboardModel1s =
            DataSetUtils.DataTableToList<DashboardModel1>(dataSet.Tables[2]).ToList();

            // Returns the same key set as the other service dashboards.
            return new Dictionary<string, object>
            {
                { "ServiceDocumentListModel", minibarList },
                { "DashboardModel", dashboardModels },
                { "DashboardModel1", dashboardModel1s },
            };
        }

        #endregion GetRoomServiceDashboard

        #region GetSaleByRoomDashboard

        /// <summary>
        /// Builds the sales-by-room dashboard from a single result table. Five id filters are sent
        /// as "dbo.KeyTypeTable" values, together with the current user's PkId.
        /// </summary>
        public async Task<Dictionary<string, object>> GetSaleByRoomDashboard(DateTime beginDate, DateTime endDate,
           string locationPkIds = "", string hotelBlockPkIds = "", string hotelFloorPkIds = "", string roomTypePkIds = "", string roomPkIds = "")
        {
            // The query runs and only its first table is read. Any further tables it returns are
            // ignored.
            List<DashboardModel> dashboardModels =
                  DataSetUtils.DataTableToList<DashboardModel>((await Query("GetSaleByRoomDashBoardM", new[]
                  {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelBlockPkIds", Value = hotelBlockPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelFloorPkIds", Value = hotelFloorPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomTypePkIds", Value = roomTypePkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },
            })).Tables[0]).ToList();

            // Wraps the list under one "DashboardModel" key, so the result has the same shape as
            // the other single-table dashboards.
            return new Dictionary<string, object>
            {
                { "DashboardModel", dashboardModels },
            };
        }

        #endregion GetSaleByRoomDashboard

        #region GetTop10Dashboard

        /// <summary>
        /// Builds the top-ten dashboard from a date range and optional location ids. Any limiting
        /// to ten rows is done by the query, not in this method.
        /// </summary>
        public async Task<Dictionary<string, object>> GetTop10Dashboard(DateTime beginDate, DateTime endDate,
            string locationPkIds = "")
        {
            // Only table 0 is mapped, onto DashboardModel.
            List<DashboardModel> dashboardModels =
                 DataSetUtils.DataTableToList<DashboardModel>((await Query("GetTop10DashboardM", new[]
                 {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },
            })).Tables[0]).ToList();

            return new Dictionary<string, object>
            {
                { "DashboardModel", dashboardModels },
            };
        }

        #endregion GetTop10Dashboard

        #region GetCountryAndGenderDashboard

        /// <summary>
        /// Builds the country and gender dashboard, filtered by location, block, floor and room id
        /// lists.
        /// </summary>
        public async Task<Dictionary<string, object>> GetCountryAndGenderDashboard(DateTime beginDate, DateTime endDate,
           string locationPkIds = "", string hotelBlockPkIds = "", string hotelFloorPkIds = "", string roomPkIds = "")
        {
            // Unused filters stay as empty strings and are still sent to the query.
            List<DashboardModel> dashboardModels =
                 DataSetUtils.DataTableToList<DashboardModel>((await Query("GetCountryAndGenderDashboardM", new[]
                 {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelBlockPkIds", Value = hotelBlockPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelFloorPkIds", Value = hotelFloorPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },
            })).Tables[0]).ToList();

            return new Dictionary<string, object>
            {
                { "DashboardModel", dashboardModels },
            };
        }

        #endregion GetCountryAndGenderDashboard

        #region GetRoomUsageDashboard

        /// <summary>
        /// Builds the room-usage dashboard, filtered by location, block and room id lists.
        /// </summary>
        public async Task<Dictionary<string, object>> GetRoomUsageDashboard(DateTime beginDate, DateTime endDate,
          string locationPkIds = "",string hotelBlockPkIds="", string roomPkIds = "")
        {
            // Like the other single-table dashboards, the rows are mapped onto DashboardModel.
            List<DashboardModel> dashboardModels =
                 DataSetUtils.DataTableToList<DashboardModel>((await Query("GetRoomUsageDashboardM", new[]
                 {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelBlockPkIds", Value = hotelBlockPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },
            })).Tables[0]).ToList();

            return new Dictionary<string, object>
            {
                { "DashboardModel", dashboardModels },
            };
        }

        #endregion GetRoomUsageDashboard

        #region GetSaleByDateDashboard

        /// <summary>
        /// Builds the sales-by-date dashboard, with the same filters as room usage.
        /// </summary>
        public async Task<Dictionary<string, object>> GetSaleByDateDashboard(DateTime beginDate, DateTime endDate,
           string locationPkIds = "", string hotelBlockPkIds = "", string roomPkIds = "")
        {
            // The current user's PkId is always sent, so a current user must be set.
            List<DashboardModel> dashboardModels =
                  DataSetUtils.DataTableToList<DashboardModel>((await Query("GetSaleByDateDashboardM", new[]
                  {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkIds", Value = locationPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "hotelBlockPkIds", Value = hotelBlockPkIds, TypeName = "dbo.KeyTypeTable"},
                new FENVOTRODbParameter { Name = "roomPkIds", Value = roomPkIds, TypeName = "dbo.KeyTypeTable"},
                 new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },
            })).Tables[0]).ToList();

            return new Dictionary<string, object>
            {
                { "DashboardModel", dashboardModels },
            };
        }

        #endregion GetSaleByDateDashboard

        #region GetCheckInHeaderByRoomPkId
        /// <summary>
        /// Fetches the check-in header for one room from the "GetCheckInHeaderByRoomPkId" action.
        /// </summary>
        public async Task<CheckInHeader> GetCheckInHeaderByRoomPkId(long roomPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                roomPkId
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetCheckInHeaderByRoomPkId", parameters, null, false);

            if (response.Success)
            {
                // A JSON null content yields a null header, which callers can treat as "no
                // check-in".
                CheckInHeader model =
                    JsonConvert.DeserializeObject<CheckInHeader>(response.Content);

                return await Task.Run(() =>
                {
                    return model;
                });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        #endregion GetCheckInHeaderByRoomPkId

        #region GetRoomDetailInfo
        /// <summary>
        /// Loads details for all rooms from the "GetRoomDetailInfo" query, which takes no
        /// parameters.
        /// </summary>
        public async Task<List<RoomView>> GetRoomDetailInfo()
        {
            List<RoomView> rooms = new List<RoomView>();

            // An empty parameter array is passed because the query needs no filters.
            FENVOTRODbParameter[] parameters = new FENVOTRODbParameter[] { };

            DataSet dataSet = await Query("GetRoomDetailInfo", parameters);

            // Replaces the empty starting list with the rows of table 0.
            rooms = DataSetUtils.DataTableToList<RoomView>(dataSet.Tables[0]);
            return rooms;
        }
        #endregion GetRoomDetailInfo

        #region GetRoomListByLocation
        /// <summary>
        /// Returns one page of rooms for a location and date range, along with a page value from a
        /// second table. Results are scoped by the current user's PkId.
        /// </summary>
        public async Task<Dictionary<string, object>> GetRoomListByLocation(DateTime beginDate, DateTime endDate,long locationPkId, int pageNumber)
        {
            FENVOTRODbParameter[] parameters = new FENVOTRODbParameter[] {
                new FENVOTRODbParameter { Name = "beginDate", Value = beginDate },
                new FENVOTRODbParameter { Name = "endDate", Value = endDate },
                new FENVOTRODbParameter { Name = "locationPkId", Value = locationPkId },
                new FENVOTRODbParameter { Name = "pageNumber", Value =pageNumber },
                new FENVOTRODbParameter { Name = "userPkId", Value =ApplicationController.CurrentUser.PkId}
            };

            // The query must return at least two tables, the second holding at least one row.
            DataSet dataSet = await Query("GetRoomListByLocation", parameters);

            List<ReceptionDashboardModel> roomLists = DataSetUtils.DataTableToList<ReceptionDashboardModel>(dataSet.Tables[0]);
            // Reads the first cell of the second table as text. A database null turns into an
            // empty string, because DBNull.ToString returns "".
            string pageNum = dataSet.Tables[1].Rows[0][0].ToString();

            // "roomList" holds the page rows and "pageNum" holds the text value. Callers parse the
            // text value themselves.
            return new Dictionary<string, object>
            {
                {  "roomList",roomLists },
                { "pageNum",pageNum }
            };

        }
        #endregion GetRoomListByLocation

        #region GetHomeDashboardInfoMobile
        /// <summary>
        /// Loads the home dashboard figures for a date and location. The isCalculate flag is passed
        /// straight to the query.
        /// </summary>
        public async Task<Dictionary<string, object>> GetHomeDashboardInfoMobile(DateTime documentDate, long locationPkId, string isCalculate)
        {
            DataSet dataSet = await Query("GetHomeDashboardInfoMobile", new[]
            {
                new FENVOTRODbParameter { Name = "documentDate", Value = documentDate },
                new FENVOTRODbParameter { Name = "locationPkId", Value = locationPkId },
                new FENVOTRODbParameter { Name = "isCalculate", Value = isCalculate },
                new FENVOTRODbParameter { Name = "userPkId", Value = ApplicationController.CurrentUser.PkId },

            });

            // Only table 0 is mapped, onto HomeDashboardModel.
            List<HomeDashboardModel> homeDashboardModels =
            DataSetUtils.DataTableToList<HomeDashboardModel>(dataSet.Tables[0]).ToList();

            return new Dictionary<string, object>
            {
                { "HomeDashboardModel", homeDashboardModels },

            };
        }
        #endregion GetHomeDashboardInfoMobile

        #region GetLaundryServiceByDocumentPkId
        /// <summary>
        /// Loads the laundry lines of one service document.
        /// </summary>
        public async Task<List<LaundryLine>> GetLaundryServiceByDocumentPkId(long documentPkId)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                documentPkId
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "GetLaundryServiceByDocumentPkId", parameters, null, false);

            if (response.Success)
            {
                // Deserializes straight into LaundryLine entities, the same type
                // SaveLaundryDocument sends.
                List<LaundryLine> model =
                    JsonConvert.DeserializeObject<List<LaundryLine>>(response.Content);

                return await Task.Run(() =>
                {
                    return model;
                });
            }
            else
            {
                throw new Exception(response.Message);
            }
        }
        #endregion GetLaundryServiceByDocumentPkId

        #region RoomServiceDocument
        /// <summary>
        /// Saves a room-service document by sending the document, its service header and its lines
        /// in one request. Nothing is returned on success, and a failure throws with the server
        /// message.
        /// </summary>
        public async Task SaveRoomServiceDocument(Document document, ServiceDocument serviceDocument, List<RoomServiceLine> roomServiceLines)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // All three parts travel together, so the server receives the header and lines in one
            // payload.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                document,
                serviceDocument,
                roomServiceLines
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "SaveRoomServiceDocument", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        #endregion RoomServiceDocument

        #region MinibarDocument
        /// <summary>
        /// Saves a minibar document together with its inventory header and lines, in the same
        /// single request.
        /// </summary>
        public async Task SaveMinibarDocument(Document document, ServiceDocument serviceDocument, InventoryHeader inventoryHeader,
            List<InventoryLine> inventoryLines, List<MinibarLine> minibarLines)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // Sends five related objects in one JSON body. How they are linked is decided by the
            // server.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                document,
                serviceDocument,
                inventoryHeader,
                inventoryLines,
                minibarLines
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "SaveMinibarDocument", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        #endregion MinibarDocument

        #region LaundryDocument
        /// <summary>
        /// Saves a laundry document with its lines.
        /// </summary>
        public async Task SaveLaundryDocument(Document document, ServiceDocument serviceDocument, List<LaundryLine> laundryLines)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                document,
                serviceDocument,
                laundryLines
            });

            // The method completes without a value, so the only sign of success is that no
            // exception is thrown.
            GenericResponse response = await serviceProxy.PostAsync("Hotel", "SaveLaundryDocument", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        #endregion LaundryDocument

        #region CheckInDocument
        /// <summary>
        /// Saves a check-in with its guests, minibar lines, room-service lines, voucher lines and
        /// payments, all in one call.
        /// </summary>
        public async Task SaveCheckInDocument(Document document, CheckInHeader checkInHeader, List<CheckInGuestLine> checkInGuestLines,
            List<MinibarLine> minibarLines, List<RoomServiceLine> roomServiceLines,
            List<SaleVoucherLine> saleVoucherLines, List<PaymentHeader> paymentHeaders)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // Every list is serialized whole. A null list is sent as JSON null rather than being
            // skipped by this method.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                document,
                checkInHeader,
                checkInGuestLines,
                minibarLines,
                roomServiceLines,
                saleVoucherLines,
                paymentHeaders
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "SaveCheckInDocument", parameters, null, false);

            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        #endregion CheckInDocument

        #region SetHouseKeepingStatus
        /// <summary>
        /// Applies one housekeeping status to every room in the list, with a single request.
        /// </summary>
        public async Task SetHouseKeepingStatus(long houseKeepingStatusPkId, List<RoomView> rooms)
        {
            ServiceProxy serviceProxy = new ServiceProxy();

            // The full RoomView objects are sent, not just their ids, so the request grows with
            // the number of rooms.
            string parameters = JsonConvert.SerializeObject(new
            {
                connectionInfo = ApplicationController.DbConnectionInfo,
                houseKeepingStatusPkId,
                rooms
            });

            GenericResponse response = await serviceProxy.PostAsync("Hotel", "SetHouseKeepingStatus", parameters, null, false);

            // A failure throws after the request, and this method does not report which rooms, if
            // any, were updated.
            if (!response.Success)
            {
                throw new Exception(response.Message);
            }
        }
        #endregion SetHouseKeepingStatus

    }
}

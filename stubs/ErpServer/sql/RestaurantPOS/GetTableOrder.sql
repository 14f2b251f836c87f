-- scalar
-- Body {DbConnectionInfo, CurrentUser}: List<OrderTable> as JSON text (DocumentPkIds is a list, which a result set
-- cannot hold): each table with open orders, their DocumentPkIds and the waiter of the first one.
SELECT json_group_array(json_object('TablePkId', TablePkId, 'DocumentPkIds', json(DocumentPkIds), 'WaiterPkId', WaiterPkId))
FROM (SELECT o.TablePkId, json_group_array(o.DocumentPkId ORDER BY o.CreatedDate, o.PkId) AS DocumentPkIds,
             (SELECT f.WaiterPkId FROM OrderHeader f
              WHERE f.TablePkId = o.TablePkId AND IFNULL(f.OrderStatus, '') <> 'D'
              ORDER BY f.CreatedDate, f.PkId LIMIT 1) AS WaiterPkId
      FROM OrderHeader o
      WHERE IFNULL(o.OrderStatus, '') <> 'D' AND o.TablePkId > 0
      GROUP BY o.TablePkId);

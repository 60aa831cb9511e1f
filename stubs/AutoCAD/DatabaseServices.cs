// Stand-in of AutoCAD's Autodesk.AutoCAD.DatabaseServices: an in-memory drawing whose objects
// carry an ObjectId and a hex Handle, its symbol tables, and transactions over it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// OpenMode is ignored: GetObject, UpgradeOpen, Erase, SymbolTable.Add and AppendEntity never
    /// check it, whereas AutoCAD throws eNotOpenForWrite when an object opened ForRead is changed.
    /// </summary>
    public enum OpenMode { ForRead, ForWrite }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId
    {
        internal readonly DBObject mObject;
        internal ObjectId(DBObject obj) { mObject = obj; }

        public static ObjectId Null => new ObjectId();
        public bool IsNull => mObject == null;
        public Handle Handle => mObject?.Handle ?? new Handle(0);

        public static bool operator ==(ObjectId a, ObjectId b) => a.mObject == b.mObject;
        public static bool operator !=(ObjectId a, ObjectId b) => a.mObject != b.mObject;
        public override bool Equals(object obj) => obj is ObjectId other && other.mObject == mObject;
        public override int GetHashCode() => mObject?.GetHashCode() ?? 0;
        public override string ToString() => mObject == null ? "(0)" : $"({Handle})";
    }

    /// <summary>
    /// Only Add exists; AutoCAD's ObjectIdCollection also has Count, an indexer and enumeration.
    /// </summary>
    public class ObjectIdCollection
    {
        readonly List<ObjectId> mIds = new List<ObjectId>();
        public void Add(ObjectId id) => mIds.Add(id);
    }

    public class Database
    {
        readonly Dictionary<long, DBObject> mObjects = new Dictionary<long, DBObject>();

        /// <summary>A new drawing: model space, layer "0" as the current layer, text style "Standard".</summary>
        public Database()
        {
            var blockTable = new BlockTable();
            BlockTableId = AddObject(blockTable);
            blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            var layerTable = new LayerTable();
            LayerTableId = AddObject(layerTable);
            Clayer = layerTable.Add(new LayerTableRecord { Name = "0", Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7) });
            var textStyleTable = new TextStyleTable();
            TextStyleTableId = AddObject(textStyleTable);
            textStyleTable.Add(new TextStyleTableRecord { Name = "Standard" });
        }

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId TextStyleTableId { get; }
        public ObjectId Clayer { get; set; }

        /// <summary>The handle the next object added to the drawing gets.</summary>
        public Handle Handseed { get; set; } = new Handle(1);

        public TransactionManager TransactionManager { get; } = new TransactionManager();

        /// <summary>Finds an object by its handle; throws when the drawing holds none.</summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            // createIfNotFound and identifier are ignored, so an unknown handle always throws;
            // AutoCAD with createIfNotFound true gives a new id instead.
            if (!mObjects.TryGetValue(objHandle.Value, out DBObject obj))
            {
                throw new InvalidOperationException($"eUnknownHandle: {objHandle}");
            }
            return obj.Id;
        }

        internal ObjectId AddObject(DBObject obj)
        {
            long handle = Handseed.Value;
            while (mObjects.ContainsKey(handle))
            {
                handle++;
            }
            obj.Handle = new Handle(handle);
            obj.Database = this;
            mObjects.Add(handle, obj);
            Handseed = new Handle(handle + 1);
            return obj.Id;
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
        public Transaction StartOpenCloseTransaction() => new Transaction();
    }

    /// <summary>Opens the drawing's objects in place: what is changed stays changed.</summary>
    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (id.IsNull || id.mObject.IsErased)
            {
                throw new InvalidOperationException(id.IsNull ? "eNullObjectId" : "eWasErased");
            }
            return id.mObject;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        /// <summary>
        /// Commit and Dispose do nothing and changes are made in place, so they stay without
        /// Commit; AutoCAD undoes a transaction disposed uncommitted.
        /// </summary>
        public void Commit() { }
        public void Dispose() { }
    }

    public abstract class DBObject : Drawable
    {
        public Handle Handle { get; internal set; }
        public Database Database { get; internal set; }
        public ObjectId Id => Database == null ? ObjectId.Null : new ObjectId(this);
        public bool IsErased { get; private set; }
        public void Erase() => IsErased = true;
        public void UpgradeOpen() { }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        readonly List<SymbolTableRecord> mRecords = new List<SymbolTableRecord>();

        public bool Has(string name) => mRecords.Any(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public ObjectId this[string name]
        {
            get
            {
                var record = mRecords.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
                if (record == null)
                {
                    throw new InvalidOperationException($"eKeyNotFound: {name}");
                }
                return record.Id;
            }
        }

        public ObjectId Add(SymbolTableRecord value)
        {
            if (Has(value.Name))
            {
                throw new InvalidOperationException($"eDuplicateRecordName: {value.Name}");
            }
            mRecords.Add(value);
            return Database.AddObject(value);
        }

        public IEnumerator<ObjectId> GetEnumerator() => mRecords.Where(r => !r.IsErased).Select(r => r.Id).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable { }

    public class LayerTable : SymbolTable { }

    public class TextStyleTable : SymbolTable { }

    public class TextStyleTableRecord : SymbolTableRecord { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public bool IsFrozen { get; set; }
        public bool IsOff { get; set; }
    }

    /// <summary>A block definition, or model space: its entities, in the order they were appended.</summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        readonly List<Entity> mEntities = new List<Entity>();

        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.LayerId.IsNull)
            {
                entity.LayerId = Database.Clayer;
            }
            mEntities.Add(entity);
            return Database.AddObject(entity);
        }

        public IEnumerator<ObjectId> GetEnumerator() => mEntities.Where(e => !e.IsErased).Select(e => e.Id).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class SymbolUtilityServices
    {
        /// <summary>Throws on an empty name or one holding a character a symbol name can't hold.</summary>
        public static void ValidateSymbolName(string name, bool allowVerticalBar)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny("<>/\\\":;?*,=`".ToCharArray()) >= 0 || (!allowVerticalBar && name.Contains("|")))
            {
                throw new ArgumentException($"eInvalidInput: \"{name}\"");
            }
        }
    }
}

// Stand-in for the db4o object database (Db4objects.Db4o), limited to the members that the
// Sitemap Generator (FormMapper) calls: an in-process server whose clients store objects in one
// shared in-memory store and query them by class and by field value. A lock guards the store, so
// the crawl and write threads can use their clients at once. Nothing is written to disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Db4objects.Db4o.Config;
using Db4objects.Db4o.Query;

namespace Db4objects.Db4o
{
    public static class Db4oFactory
    {
        public static IConfiguration NewConfiguration()
        {
            return new Configuration();
        }

        // The file and the port are accepted and not used: the store lives in memory.
        public static IObjectServer OpenServer(IConfiguration config, string databaseFileName, int port)
        {
            return new ObjectServer();
        }
    }

    public interface IObjectServer
    {
        IObjectContainer OpenClient(IConfiguration config);
        bool Close();
    }

    public interface IObjectContainer
    {
        void Set(object obj);
        void Commit();
        bool Close();
        IQuery Query();
        IExtObjectContainer Ext();
    }

    public interface IExtObjectContainer : IObjectContainer
    {
        IConfiguration Configure();
    }

    public interface IObjectSet : IEnumerable
    {
        int Count { get; }
    }

    class ObjectServer : IObjectServer
    {
        // Every stored object, in the order it was first stored.
        internal readonly List<object> store = new List<object>();

        public IObjectContainer OpenClient(IConfiguration config)
        {
            return new ObjectContainer(this);
        }

        public bool Close()
        {
            return true;
        }
    }

    class ObjectContainer : IExtObjectContainer
    {
        private ObjectServer server;
        // Each client has its own settings, as Ext().Configure() gives.
        private Configuration config = new Configuration();

        public ObjectContainer(ObjectServer server)
        {
            this.server = server;
        }

        // Objects are kept by reference: storing one again keeps its place, and its fields are
        // read as they are at query time.
        public void Set(object obj)
        {
            lock (server.store)
            {
                if (!server.store.Contains(obj))
                    server.store.Add(obj);
            }
        }

        // Each Set is seen by every client at once, so there is nothing left to commit.
        public void Commit()
        {
        }

        public bool Close()
        {
            return true;
        }

        public IQuery Query()
        {
            return new ObjectQuery(server.store, config.mode, null);
        }

        public IExtObjectContainer Ext()
        {
            return this;
        }

        public IConfiguration Configure()
        {
            return config;
        }
    }
}

namespace Db4objects.Db4o.Config
{
    public enum QueryEvaluationMode { IMMEDIATE, LAZY, SNAPSHOT }

    public interface IConfiguration
    {
        IObjectClass ObjectClass(object clazz);
        void Io(Db4objects.Db4o.IO.IoAdapter adapter);
        IQueryConfiguration Queries();
    }

    public interface IQueryConfiguration
    {
        void EvaluationMode(QueryEvaluationMode mode);
    }

    public interface IObjectClass
    {
        IObjectField ObjectField(string fieldName);
    }

    public interface IObjectField
    {
        void Indexed(bool flag);
    }

    // Class and field settings are accepted; queries scan the store whatever they say.
    class Configuration : IConfiguration, IQueryConfiguration, IObjectClass, IObjectField
    {
        internal QueryEvaluationMode mode = QueryEvaluationMode.IMMEDIATE;

        public IObjectClass ObjectClass(object clazz)
        {
            return this;
        }

        public IObjectField ObjectField(string fieldName)
        {
            return this;
        }

        public void Indexed(bool flag)
        {
        }

        public void Io(Db4objects.Db4o.IO.IoAdapter adapter)
        {
        }

        public IQueryConfiguration Queries()
        {
            return this;
        }

        public void EvaluationMode(QueryEvaluationMode mode)
        {
            this.mode = mode;
        }
    }
}

namespace Db4objects.Db4o.IO
{
    public abstract class IoAdapter
    {
    }

    public class RandomAccessFileAdapter : IoAdapter
    {
    }

    public class CachedIoAdapter : IoAdapter
    {
        public CachedIoAdapter(IoAdapter delegateAdapter, int pageSize, int pageCount)
        {
        }
    }
}

namespace Db4objects.Db4o.Query
{
    public interface IQuery
    {
        IConstraint Constrain(object constraint);
        IQuery Descend(string fieldName);
        IObjectSet Execute();
    }

    public interface IConstraint
    {
        IConstraint Equal();
    }

    // A query keeps the objects of the constrained class whose named fields equal the given
    // values. Descend gives a node for one field; constraining it adds to the query it came from.
    class ObjectQuery : IQuery, IConstraint
    {
        private List<object> store;
        private QueryEvaluationMode mode;
        private ObjectQuery root;
        private string field;
        private Type type;
        private List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();

        public ObjectQuery(List<object> store, QueryEvaluationMode mode, string field)
        {
            this.store = store;
            this.mode = mode;
            this.field = field;
            root = this;
        }

        public IConstraint Constrain(object constraint)
        {
            if (field == null && constraint is Type)
                type = (Type)constraint;
            else
                root.fields.Add(new KeyValuePair<string, object>(field, constraint));
            return this;
        }

        public IQuery Descend(string fieldName)
        {
            ObjectQuery q = new ObjectQuery(store, mode, fieldName);
            q.root = root;
            return q;
        }

        // Values are compared with Equals, the only comparison the program asks for.
        public IConstraint Equal()
        {
            return this;
        }

        public IObjectSet Execute()
        {
            return new ObjectSet(this, mode == QueryEvaluationMode.LAZY ? null : Matches());
        }

        internal bool Match(object obj)
        {
            if (type != null && !type.IsInstanceOfType(obj))
                return false;
            foreach (KeyValuePair<string, object> f in fields)
            {
                FieldInfo fi = obj.GetType().GetField(f.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (fi == null || !Equals(fi.GetValue(obj), f.Value))
                    return false;
            }
            return true;
        }

        internal List<object> Matches()
        {
            List<object> found = new List<object>();
            lock (store)
            {
                foreach (object obj in store)
                    if (Match(obj))
                        found.Add(obj);
            }
            return found;
        }

        // Lazy evaluation: each stored object is tested when the walk reaches it, so objects
        // stored during the walk are met too, and a changed field counts as it is then.
        internal IEnumerator Walk()
        {
            for (int i = 0; ; i++)
            {
                object obj;
                lock (store)
                {
                    if (i >= store.Count)
                        yield break;
                    obj = store[i];
                    if (!Match(obj))
                        continue;
                }
                yield return obj;
            }
        }
    }

    // The result of a query: a list taken at execution (snapshot, immediate) or a walk of the
    // store (lazy).
    class ObjectSet : IObjectSet
    {
        private ObjectQuery query;
        private List<object> items;

        public ObjectSet(ObjectQuery query, List<object> items)
        {
            this.query = query;
            this.items = items;
        }

        public int Count
        {
            get { return items != null ? items.Count : query.Matches().Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items != null ? items.GetEnumerator() : query.Walk();
        }
    }
}

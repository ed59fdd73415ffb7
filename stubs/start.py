"""Starts the stand-ins for the POS's two servers on one SQLite file, seeded from pos.sql when new:
the database server (tds_server.py) and the message server (message_server.py).
Usage: python3 stubs/start.py [database port, 14330] [message server port, 9000] [SQLite file, stubs/pos.db]"""
import os, sys, threading
import message_server, tds_server

db_port, http_port = (int(a) for a in (sys.argv[1:3] + ['14330', '9000'][len(sys.argv[1:3]):]))
path = sys.argv[3] if len(sys.argv) > 3 else os.path.join(os.path.dirname(__file__), 'pos.db')
tds_server.connect(path).close()
threading.Thread(target=tds_server.server(db_port, path).serve_forever, daemon=True).start()
print('database stand-in on 127.0.0.1:%d, message server stand-in on 127.0.0.1:%d, file %s' % (db_port, http_port, path), flush=True)
message_server.server(http_port, path).serve_forever()

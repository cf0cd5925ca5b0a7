#!/usr/bin/env python3
"""Sets up a run folder for this checkout: setup.py RUNDIR [--password PW]

RUNDIR/registry        HKLM for MONO_REGISTRY_PATH=RUNDIR/registry: the data chain's keys and Common
RUNDIR/Galnelin.db     the database made from schema.sql, with the password the OleDb stand-in checks
RUNDIR/Galnelin.config the default settings file
"""
import argparse
import os
import shutil
import sqlite3
from xml.sax.saxutils import escape, quoteattr

SETUP = os.path.dirname(os.path.abspath(__file__))
BIN = os.path.join(os.path.dirname(SETUP), "bin", "Debug")


def write_key(registry, key, values):
    """Mono keeps each key as a folder of the lower-cased path, its values in values.xml."""
    folder = os.path.join(registry, "LocalMachine", *key.lower().split("\\"))
    os.makedirs(folder, exist_ok=True)
    with open(os.path.join(folder, "values.xml"), "w") as f:
        f.write("<values>\n")
        for name, value in values.items():
            f.write('<value name=%s type="string">%s</value>\n' % (quoteattr(name), escape(value)))
        f.write("</values>\n")


parser = argparse.ArgumentParser(description="Sets up a run folder: registry, database, settings file.")
parser.add_argument("rundir")
parser.add_argument("--password", default="galnelin", help="the database password (default: galnelin)")
args = parser.parse_args()

run = os.path.abspath(args.rundir)
os.makedirs(run, exist_ok=True)
database = os.path.join(run, "Galnelin.db")
config = os.path.join(run, "Galnelin.config")

db = sqlite3.connect(database)
with open(os.path.join(SETUP, "schema.sql")) as f:
    db.executescript(f.read())
# The OleDb stand-in checks the Jet database password against this row.
db.execute("CREATE TABLE JetPassword (Password TEXT NOT NULL)")
db.execute("INSERT INTO JetPassword (Password) VALUES (?)", (args.password,))
db.commit()
db.close()

registry = os.path.join(run, "registry")
write_key(registry, r"SOFTWARE\Galnelin\Futures",
          {"DataInterface": "SQLConnector", "DataDriver": "MSAccessDriver", "DataSource": database,
           "Password": args.password})
write_key(registry, r"SOFTWARE\Galnelin\DataAccess\SQLConnector",
          {"Location": os.path.join(BIN, "Galnelin.Data.N430008.dll")})
write_key(registry, r"SOFTWARE\Galnelin\DataAccess\MSAccessDriver",
          {"Location": os.path.join(BIN, "Galnelin.Data.N430010.dll")})
write_key(registry, r"SOFTWARE\Galnelin\Common",
          {"Configuration": config, "ErrorReport": "errors@localhost", "Dwell": "600"})

shutil.copyfile(os.path.join(SETUP, "Galnelin.config"), config)
